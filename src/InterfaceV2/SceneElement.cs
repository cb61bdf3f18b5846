/*
 * Shows and hides a scene button through a WindowTweener and tracks the shown state itself, so
 * repeated Show or Hide calls do nothing. Every visible change requires the element to be
 * unlocked. The element starts locked and hidden, and Unlock or Lock only flip the flag without
 * moving the button. Every member is virtual, so a subclass can replace any step.
 */
using UnityEngine;

namespace InterfaceV2 {
    public class SceneElement : MonoBehaviour {
        public WindowTweener SceneButtonTweener;

        private bool _unlocked;
        private bool _isShowing;
        //---------------------------------------------------------------------

        public virtual bool IsShowing() {
            return _isShowing;
        }

        //---------------------------------------------------------------------

        public virtual void Show() {
            if (!_isShowing && _unlocked) {
                _isShowing = true;

                SceneButtonTweener.OpenPanel();
            }
        }

        //---------------------------------------------------------------------

        public virtual void Hide() {
            if (_isShowing && _unlocked) {
                _isShowing = false;

                SceneButtonTweener.ClosePanel();
            }
        }

        //---------------------------------------------------------------------

        public virtual void Toggle() {
            if (_unlocked) {
                // The flag is flipped along with the tweener's own toggle, so later Show and Hide
                // calls follow the new state.
                _isShowing = !_isShowing;

                SceneButtonTweener.TogglePanel();
            }
        }

        //---------------------------------------------------------------------

        public virtual bool IsUnlocked() {
            return _unlocked;
        }

        //---------------------------------------------------------------------

        public virtual void Unlock() {
            _unlocked = true;
        }

        //---------------------------------------------------------------------

        public virtual void Lock() {
            // Locking leaves a shown button visible. It only blocks later Show, Hide and Toggle
            // calls.
            _unlocked = false;
        }
    }
}
