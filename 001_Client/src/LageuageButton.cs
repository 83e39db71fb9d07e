/*
 * Forwards a click to the OnButtonClick subscriber with this button's language; with no subscriber
 * nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LageuageButton : MonoBehaviour
{
    // Event delegate triggered on click.
    public System.Action<Language> OnButtonClick;

    public Button Button;
    public RisingText ButtomText;
    public Language language;

    public void OnClick()
    {
        if (OnButtonClick != null)
            OnButtonClick(language);
    }
}
