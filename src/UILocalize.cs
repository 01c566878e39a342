using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localization component. Attach to any object to get your text localized on scene start.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Text))]
public class UILocalize : MonoBehaviour
{
    /// <summary>
    /// Localization key.
    /// </summary>

    public string key;

    /// <summary>
    /// OnEnable runs before Start on the first activation. Start does the first localization, and
    /// OnEnable only refreshes on later activations.
    /// </summary>
    private bool mStarted = false;

    /// <summary>
    /// Localize the target label.
    /// </summary>

    void OnEnable()
    {
        if (mStarted)
        {
            OnLocalize();
        }
    }

    void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    void OnLocalize()
    {
        // If no localization key has been specified, use the label's text as the key
        if (string.IsNullOrEmpty(key))
        {
            Text lbl = GetComponent<Text>();
            // The label text found here is stored as the key. Later refreshes reuse it even after
            // the label shows the localized value.
            if (lbl != null) key = lbl.text;
        }

        // If we still don't have a key, leave the value as blank
        if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
    }

    public string value
    {
        set
        {
            Text lbl = GetComponent<Text>();
            lbl.text = value;
        }
    }
}
