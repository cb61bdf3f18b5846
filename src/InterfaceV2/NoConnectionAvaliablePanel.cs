/*
 * Opens and closes a no-connection window through its WindowTweener; the isOpen flag makes a
 * repeated OpenPanel or ClosePanel call do nothing.
 */
using UnityEngine;

namespace InterfaceV2 {
    public class NoConnectionAvaliablePanel : MenuPanel {
        public WindowTweener noConnectionAvaliablePanelWindowTweener;
        private bool isOpen;

        public override void OpenPanel() {
            if (!isOpen) {
                isOpen = true;

                noConnectionAvaliablePanelWindowTweener.OpenPanel();
            }
        }

        public override void ClosePanel() {
            if (isOpen) {
                noConnectionAvaliablePanelWindowTweener.ClosePanel();

                isOpen = false;
            }
        }
    }
}
