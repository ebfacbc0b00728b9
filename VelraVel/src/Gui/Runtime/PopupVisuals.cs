/*
 * A popup view that shows and hides through an Animator bool, or, if there is no animator, by
 * toggling its CanvasGroup's alpha, interactivity and raycast blocking. IsShowing tracks this and
 * is what PopupManager checks before reusing the popup. References left empty are filled from
 * fixed child paths when the component is reset or validated in the editor. The setters return the
 * popup so that calls can be chained.
 */
using VelraVel.Common.Data.Runtime;
using VelraVel.Common.Utils.Runtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace VelraVel.Gui.Runtime
{
    [RequireComponent(typeof(CanvasGroup))]
    public class PopupVisuals : MonoBehaviour
    {
        [SerializeField] private TextField _titleText;
        [SerializeField] private TextField _messageText;
        [SerializeField] private Button _acceptButton;
        [SerializeField] private Button _rejectButton;
        [SerializeField] private Button _backgroundButton;
        [SerializeField] private CanvasGroup _canvasGroup;

        /// <summary>
        /// Name of the Animator bool parameter that is set true on show and false on hide.
        /// </summary>
        [SerializeField] private string _showAnimatorBool;
        [SerializeField] private Animator _animator;

        // Counts the shows, so that a delayed hide only hides the show that asked for it.
        private int _showCount;

        public bool IsShowing { get; private set; }

        public TextField TitleText => _titleText;
        public TextField MessageText => _messageText;
        /// <summary>
        /// Looked up on every access; expects a direct child named "Text" under the button.
        /// </summary>
        public TextField AcceptButtonText => TextField.GetTextFieldComponent(_acceptButton.transform.Find("Text").gameObject);
        public TextField RejectButtonText => TextField.GetTextFieldComponent(_rejectButton.transform.Find("Text").gameObject);
        public Button AcceptButton => _acceptButton;
        public Button RejectButton => _rejectButton;
        public Button BackgroundButton => _backgroundButton;

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, so both paths
        /// share the auto-fill.
        /// </summary>
        private void Reset()
        {
            OnValidate();
        }

        private void OnValidate()
        {
            if (_animator == null)
            {
                _animator = GetComponent<Animator>();
            }

            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }

            // Paths are relative to this object, and only empty fields are filled, so references
            // set by hand take priority.
            if (_titleText == null)
            {
                var textTransform = transform.Find("Container/Header/Title");
                if (textTransform != null)
                {
                    _titleText = TextField.GetTextFieldComponent(textTransform.gameObject);
                }
            }

            if (_messageText == null)
            {
                var messageTransform = transform.Find("Container/Body/Message");
                if (messageTransform != null)
                {
                    _messageText = TextField.GetTextFieldComponent(messageTransform.gameObject);
                }
            }

            if (_acceptButton == null)
            {
                var buttonTransform = transform.Find("Container/Accept Button");
                if (buttonTransform != null)
                {
                    _acceptButton = buttonTransform.GetComponent<Button>();
                }
            }

            if (_rejectButton == null)
            {
                var buttonTransform = transform.Find("Container/Reject Button");
                if (buttonTransform != null)
                {
                    _rejectButton = buttonTransform.GetComponent<Button>();
                }
            }

            if (_backgroundButton == null)
            {
                // The background button sits at the top level, not under Container.
                var buttonTransform = transform.Find("Background Reject Button");
                if (buttonTransform != null)
                {
                    _backgroundButton = buttonTransform.GetComponent<Button>();
                }
            }
        }

        public void Show()
        {
            IsShowing = true;
            _showCount++;

            // When an animator exists, the canvas group is not touched here.
            if (_animator != null)
            {
                _animator.SetBool(_showAnimatorBool, true);
            }

            else
            {
                _canvasGroup.alpha = 1f;
                _canvasGroup.interactable = true;
                _canvasGroup.blocksRaycasts = true;
            }
        }

        public void Show(float delay)
        {
            // Show increments the count before it is captured below, so this call's own show is
            // the one compared.
            Show();

            // Hides after delay seconds of real time, so pausing the game doesn't delay it, unless
            // the popup has been shown again meanwhile.
            int show = _showCount;
            Run.Coroutine(new WaitForSecondsRealtime(delay), () =>
            {
                // Example: Show(2) sets the count to 1, and a Show() one second later raises it to
                // 2, so the timer sees 1 ≠ 2 and leaves the popup shown.
                if (show == _showCount)
                {
                    Hide();
                }
            });
        }
        public void Hide()
        {
            // The show count is left alone, so a later delayed hide still applies unless another
            // Show happens.
            IsShowing = false;

            if (_animator != null)
            {
                _animator.SetBool(_showAnimatorBool, false);
            }
            else
            {
                _canvasGroup.alpha = 0f;
                _canvasGroup.interactable = false;
                _canvasGroup.blocksRaycasts = false;
            }
        }

        public PopupVisuals SetTitle(string title)
        {
            TitleText.text = title;
            return this;
        }

        public PopupVisuals SetMessage(string message)
        {
            MessageText.text = message;
            return this;
        }

        public PopupVisuals SetAcceptButtonText(string text)
        {
            AcceptButtonText.text = text;
            return this;
        }

        public PopupVisuals SetRejectButtonText(string text)
        {
            RejectButtonText.text = text;
            return this;
        }
        
        /// <summary>
        /// Adds to the existing listeners without clearing them, and ignores a null callback;
        /// PopupManager clears these listeners when it hands out the popup again.
        /// </summary>
        public PopupVisuals SetAcceptButtonCallback(UnityAction callback)
        {
            if (callback == null) return this;
            AcceptButton.onClick.AddListener(callback);
            return this;
        }

        public PopupVisuals SetRejectButtonCallback(UnityAction callback)
        {
            if (callback == null) return this;
            RejectButton.onClick.AddListener(callback);
            return this;
        }

        public PopupVisuals SetBackgroundButtonCallback(UnityAction callback)
        {
            if (callback == null) return this;
            BackgroundButton.onClick.AddListener(callback);
            return this;
        }
    }
}
