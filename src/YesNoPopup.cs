/*
 * Popup with body text and two buttons, accept and back, each of which closes the window through
 * CloseWindow, with true or false. Setup fills the body and the two button labels from
 * YesNoPopupParameters.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNoPopup : AbstractMenuWindow
{
    [Header("References")]
    [SerializeField] public Text   body;
    [SerializeField] public Button accept;
    [SerializeField] public Button back;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public virtual void Start()
    {
        // Start is virtual, and TimedYesNoPopup overrides it with the same two listeners.
        accept.onClick.AddListener(() => CloseWindow(true));
        back.onClick.AddListener(() => CloseWindow(false));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Setup(AbstractPopupParameters parameters)
    {
        // The as cast yields null for other parameter types, and the lines below then throw
        // NullReferenceException.
        YesNoPopupParameters yesNoPopupParameters = parameters as YesNoPopupParameters;
        
        body.text = yesNoPopupParameters.BodyText;
        // GetComponentInChildren finds the first Text on the button or its children; if there is
        // none, setting text throws.
        accept.GetComponentInChildren<Text>().text = yesNoPopupParameters.YesButtonText;
        back.GetComponentInChildren<Text>().text = yesNoPopupParameters.NoButtonText;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void CloseWindow(bool accepted)
    {
        Close();
    }
}
