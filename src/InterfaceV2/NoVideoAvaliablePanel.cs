/*
 * Shows and hides the no-video window through its WindowTweener; isOpen makes a second OpenPanel
 * or ClosePanel call do nothing.
 */
using UnityEngine;

namespace InterfaceV2 {
    public class NoVideoAvaliablePanel : MenuPanel {
        public WindowTweener noVideoAvaliablePanelWindowTweener;
        private bool isOpen;

        public override void OpenPanel() {
            if (!isOpen) {
                isOpen = true;

                noVideoAvaliablePanelWindowTweener.OpenPanel();
            }
        }

        public override void ClosePanel() {
            if (isOpen) {
                noVideoAvaliablePanelWindowTweener.ClosePanel();

                isOpen = false;
            }
        }
    }
}
