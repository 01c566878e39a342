// Stand-in for UnityEngine.UI.InputField (engine stand-in, not Unity): text raising onValueChanged, validation and limits, focus with onEndEdit, a label it keeps up to date.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler, ICanvasElement
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        public enum InputType
        {
            Standard,
            AutoCorrect,
            Password
        }

        public enum CharacterValidation
        {
            None,
            Integer,
            Decimal,
            Alphanumeric,
            Name,
            EmailAddress
        }

        public enum LineType
        {
            SingleLine,
            MultiLineSubmit,
            MultiLineNewline
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] ContentType m_ContentType = ContentType.Standard;
        [SerializeField] InputType m_InputType = InputType.Standard;
        [SerializeField] char m_AsteriskChar = '*';
        [SerializeField] LineType m_LineType = LineType.SingleLine;
        [SerializeField] bool m_HideMobileInput;
        [SerializeField] CharacterValidation m_CharacterValidation = CharacterValidation.None;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] Color m_CaretColor = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        [SerializeField] bool m_CustomCaretColor;
        [SerializeField] Color m_SelectionColor = new Color(168f / 255f, 206f / 255f, 255f / 255f, 192f / 255f);
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] float m_CaretBlinkRate = 0.85f;
        [SerializeField] int m_CaretWidth = 1;
        [SerializeField] bool m_ReadOnly;

        OnValidateInput m_OnValidateInput;
        [NonSerialized] protected int m_CaretPosition;
        [NonSerialized] protected int m_CaretSelectPosition;
        [NonSerialized] bool m_AllowInput;
        [NonSerialized] bool m_WasCanceled;
        [NonSerialized] string m_OriginalText = "";

        protected InputField()
        {
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        public virtual void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set
            {
                m_Placeholder = value;
                UpdateLabel();
            }
        }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public OnValidateInput onValidateInput { get { return m_OnValidateInput; } set { m_OnValidateInput = value; } }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) SetText(m_Text.Substring(0, m_CharacterLimit));
                UpdateLabel();
            }
        }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set
            {
                m_ContentType = value;
                // The content type's settings are re-applied even when the value is unchanged,
                // whereas Unity enforces them only when the value actually changes.
                EnforceContentType();
            }
        }

        public LineType lineType
        {
            get { return m_LineType; }
            set
            {
                m_LineType = value;
                SetToCustomIfContentTypeIsNot(ContentType.Standard, ContentType.Autocorrected);
            }
        }

        public InputType inputType
        {
            get { return m_InputType; }
            set
            {
                m_InputType = value;
                SetToCustom();
                UpdateLabel();
            }
        }

        public CharacterValidation characterValidation
        {
            get { return m_CharacterValidation; }
            set
            {
                m_CharacterValidation = value;
                SetToCustom();
            }
        }

        public bool multiLine { get { return m_LineType != LineType.SingleLine; } }

        public char asteriskChar { get { return m_AsteriskChar; } set { m_AsteriskChar = value; UpdateLabel(); } }

        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }

        public bool shouldHideMobileInput { get { return m_HideMobileInput; } set { m_HideMobileInput = value; } }

        public float caretBlinkRate { get { return m_CaretBlinkRate; } set { m_CaretBlinkRate = value; } }

        public int caretWidth { get { return m_CaretWidth; } set { m_CaretWidth = value; } }

        public Color caretColor { get { return m_CustomCaretColor ? m_CaretColor : (m_TextComponent != null ? m_TextComponent.color : Color.black); } set { m_CaretColor = value; } }

        public bool customCaretColor { get { return m_CustomCaretColor; } set { m_CustomCaretColor = value; } }

        public Color selectionColor { get { return m_SelectionColor; } set { m_SelectionColor = value; } }

        public bool isFocused { get { return m_AllowInput; } }

        public bool wasCanceled { get { return m_WasCanceled; } }

        public int caretPosition
        {
            get { return m_CaretSelectPosition; }
            set
            {
                selectionAnchorPosition = value;
                selectionFocusPosition = value;
            }
        }

        public int selectionAnchorPosition
        {
            get { return m_CaretPosition; }
            set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
        }

        public int selectionFocusPosition
        {
            get { return m_CaretSelectPosition; }
            set { m_CaretSelectPosition = Mathf.Clamp(value, 0, m_Text.Length); }
        }

        void SetText(string value, bool sendCallback = true)
        {
            if (text == value) return;
            if (value == null) value = "";
            value = value.Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\t", "");
            if (onValidateInput != null || characterValidation != CharacterValidation.None)
            {
                var sb = new StringBuilder();
                foreach (char c in value)
                {
                    if (m_CharacterLimit > 0 && sb.Length >= m_CharacterLimit) break;
                    char ch = onValidateInput != null ? onValidateInput(sb.ToString(), sb.Length, c) : Validate(sb.ToString(), sb.Length, c);
                    if (ch != 0) sb.Append(ch);
                }
                m_Text = sb.ToString();
            }
            else m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
            if (m_CaretPosition > m_Text.Length) m_CaretPosition = m_CaretSelectPosition = m_Text.Length;
            else if (m_CaretSelectPosition > m_Text.Length) m_CaretSelectPosition = m_Text.Length;
            if (sendCallback) SendOnValueChanged();
            UpdateLabel();
        }

        protected char Validate(string text, int pos, char ch)
        {
            if (characterValidation == CharacterValidation.None || !enabled) return ch;
            switch (characterValidation)
            {
                case CharacterValidation.Integer:
                case CharacterValidation.Decimal:
                    if (ch >= '0' && ch <= '9') return ch;
                    if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
                    if ((ch == '.' || ch == ',') && characterValidation == CharacterValidation.Decimal && !text.Contains(".") && !text.Contains(",")) return ch;
                    return (char)0;
                case CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(ch) && ch < 128 ? ch : (char)0;
                case CharacterValidation.Name:
                    if (char.IsLetter(ch)) return pos == 0 || text[pos - 1] == ' ' ? char.ToUpper(ch) : char.ToLower(ch);
                    if (ch == '\'' && !text.Contains("'")) return ch;
                    if (ch == ' ' && pos > 0 && text[pos - 1] != ' ') return ch;
                    return (char)0;
                case CharacterValidation.EmailAddress:
                    if (char.IsLetterOrDigit(ch) && ch < 128) return ch;
                    if (ch == '@' && text.IndexOf('@') == -1) return ch;
                    if ("!#$%&'*+-/=?^_`{|}~".IndexOf(ch) != -1) return ch;
                    if (ch == '.' && pos > 0 && text[pos - 1] != '.') return ch;
                    return (char)0;
            }
            return ch;
        }

        void EnforceContentType()
        {
            switch (contentType)
            {
                case ContentType.Standard:
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.Autocorrected:
                    m_InputType = InputType.AutoCorrect;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.IntegerNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
                case ContentType.DecimalNumber:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Decimal;
                    break;
                case ContentType.Alphanumeric:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Alphanumeric;
                    break;
                case ContentType.Name:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.Name;
                    break;
                case ContentType.EmailAddress:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Standard;
                    m_CharacterValidation = CharacterValidation.EmailAddress;
                    break;
                case ContentType.Password:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_CharacterValidation = CharacterValidation.None;
                    break;
                case ContentType.Pin:
                    m_LineType = LineType.SingleLine;
                    m_InputType = InputType.Password;
                    m_CharacterValidation = CharacterValidation.Integer;
                    break;
            }
            UpdateLabel();
        }

        void SetToCustomIfContentTypeIsNot(params ContentType[] allowedContentTypes)
        {
            if (Array.IndexOf(allowedContentTypes, contentType) < 0) m_ContentType = ContentType.Custom;
        }

        void SetToCustom()
        {
            if (contentType != ContentType.Custom) m_ContentType = ContentType.Custom;
        }

        void SendOnValueChanged()
        {
            if (m_OnValueChanged != null) m_OnValueChanged.Invoke(text);
        }

        protected void SendOnSubmit()
        {
            if (m_OnEndEdit != null) m_OnEndEdit.Invoke(m_Text);
        }

        // The label shows the text (asterisks for passwords); the placeholder shows while the text is empty.
        protected void UpdateLabel()
        {
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            if (m_TextComponent == null) return;
            string shown = m_InputType == InputType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            m_TextComponent.text = shown;
        }

        public void ForceLabelUpdate()
        {
            UpdateLabel();
        }

        public void MoveTextEnd(bool shift)
        {
            if (shift) selectionFocusPosition = m_Text.Length;
            else caretPosition = m_Text.Length;
        }

        public void MoveTextStart(bool shift)
        {
            if (shift) selectionFocusPosition = 0;
            else caretPosition = 0;
        }

        public void ActivateInputField()
        {
            // Focus takes effect inside this call, whereas Unity only flags the field and
            // activates it on its next LateUpdate, opening any on-screen keyboard there. So here
            // OnSelect, a left click or a submit make isFocused true as soon as they return.
            if (!IsActive() || !IsInteractable() || m_AllowInput) return;
            m_AllowInput = true;
            m_WasCanceled = false;
            m_OriginalText = m_Text;
            MoveTextEnd(false);
            UpdateLabel();
        }

        public void DeactivateInputField()
        {
            // Ends editing without restoring the text saved at activation, unlike Unity, which
            // restores that text when editing was cancelled. Nothing here sets wasCanceled to
            // true, so it stays false and onEndEdit always receives the current text.
            if (!m_AllowInput) return;
            m_AllowInput = false;
            UpdateLabel();
            SendOnSubmit();
        }

        // An InputField from a placeholder scene or prefab has the label child its asset would have held.
        protected override void Awake()
        {
            base.Awake();
            if (m_TextComponent == null && gameObject.placeholder) m_TextComponent = transform.Find("Text").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Text == null) m_Text = string.Empty;
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (!isFocused) ActivateInputField();
        }

        /// <summary>
        /// Empty in this stub, whereas Unity handles key presses and typed characters here while
        /// the field is focused. The text therefore changes only through text, SetTextWithoutNotify
        /// and characterLimit.
        /// </summary>
        public virtual void OnUpdateSelected(BaseEventData eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Empty, whereas Unity extends the selection as the pointer is dragged across the text.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Empty, whereas Unity rebuilds the caret and selection highlight here. No caret is drawn
        /// in this stub, so the caret and selection colour, width and blink rate are only stored.
        /// </summary>
        public virtual void Rebuild(CanvasUpdate update)
        {
        }

        public virtual void LayoutComplete()
        {
        }

        public virtual void GraphicUpdateComplete()
        {
        }
    }
}
