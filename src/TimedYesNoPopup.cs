/*
 * Yes/no popup that counts down from CountdownTime seconds and closes itself as a decline when
 * time runs out. Setup fills the texts and restarts the timer. Update adds frame time to the
 * timer, shows the remaining time as mm:ss, and closes the window once the whole seconds of timer
 * equal those of countdownTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimedYesNoPopup : YesNoPopup
{
    [Header("References")]
    [SerializeField] public Text countdown;

    public float countdownTime;
    public float timer;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Start()
    {
        accept.onClick.AddListener(() => CloseWindow(true));
        back.onClick.AddListener(() => CloseWindow(false));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void Setup(AbstractPopupParameters parameters)
    {
        // The as cast yields null for other parameter types, and the next line then throws
        // NullReferenceException.
        TimedYesNoPopupParameters yesNoPopupParameters = parameters as TimedYesNoPopupParameters;
        
        body.text = yesNoPopupParameters.BodyText;
        accept.GetComponentInChildren<Text>().text = yesNoPopupParameters.YesButtonText;
        back.GetComponentInChildren<Text>().text = yesNoPopupParameters.NoButtonText;

        countdownTime = yesNoPopupParameters.CountdownTime;
        // Each Setup restarts the countdown from zero.
        timer = 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Update()
    {
        timer += Time.deltaTime;
        float timeLeft = countdownTime - timer;
        float min = timeLeft / 60;
        // With 75.5 s left, min is about 1.26 and sec is 15.5, so the text reads "01:15".
        float sec = timeLeft % 60;

        countdown.text = $"{Mathf.Floor(min):00}:{Mathf.Floor(sec):00}";

        // Compares truncated seconds; with countdownTime 10.5, the popup closes as soon as timer
        // reaches 10.0.
        if ((int)timer == (int)countdownTime)
            CloseWindow(false);
    }
}
