/*
 * Popup window that shows body text and closes when its single accept button is clicked. Setup
 * fills the text from MessagePopupParameters.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : AbstractMenuWindow
{
    [Header("References")]
    [SerializeField] public TMP_Text body;
    [SerializeField] public Button   accept;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public virtual void Start()
    {
        // Start is virtual, so a subclass that overrides it replaces this listener.
        accept.onClick.AddListener(() => CloseWindow());
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Setup(AbstractPopupParameters parameters)
    {
        // The as cast yields null for other parameter types, and the next line then throws
        // NullReferenceException.
        MessagePopupParameters messagePopupParameters = parameters as MessagePopupParameters;
        
        body.text = messagePopupParameters.BodyText;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void CloseWindow()
    {
        Close();
    }
}
