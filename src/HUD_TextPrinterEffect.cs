/*
 * Types text into a UI Text character by character, line by line, with a blinking cursor, timed
 * pauses and events. Run(text, ...) picks the settings and splits the text into _fullText, then
 * Run() starts ChangeCursor and UpdateText side by side. UpdateText runs UpdateLine for each line
 * in turn. UpdateLine redraws the finished lines kept in _mainText, then the growing line, then
 * CursorCharacter, which ChangeCursor toggles. Complete, called after the last line, or Stop ends
 * the run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using UnityEngine.UI;
using FMODUnity;
using TMPro;
using SYSALIN;
using System;

/// <summary>
/// Per-print timing options. The waits are seconds passed to WaitForSeconds, except endLineWait,
/// which UpdateText counts as frames.
/// </summary>
[System.Serializable]
public class PrintTextSettings
{
    /// <summary>
    /// When true, Run() drops earlier printed lines; when false, new lines are appended below
    /// _mainText.
    /// </summary>
    [UnityEngine.SerializeField]
    public bool clear = true;

    [UnityEngine.SerializeField]
    public float startOfTextWait = .1f;

    [UnityEngine.SerializeField]
    public float letterInterval = .03f;

    [UnityEngine.SerializeField]
    public float endLineWait = .3f;

    [UnityEngine.SerializeField]
    public float doubleDotDelay = .6f;

    [UnityEngine.SerializeField]
    public float endOfTextWait = 3;

    public bool Clear => clear;
    public float StartOfTextWait => startOfTextWait;
    public float LetterInterval => letterInterval;
    public float EndLineWait => endLineWait;
    public float DoubleDotDelay => doubleDotDelay;
    public float EndOfTextWait => endOfTextWait;
}

public partial class HUD_TextPrinterEffect : MonoBehaviour
{

    /// <summary>
    /// Holds the finished lines, each preceded by a newline, so printing A then B from null gives
    /// newline, A, newline, B.
    /// </summary>
    public string _mainText = null;
    public string _textCursor = "";
    /// <summary>
    /// Kept between SkipTags calls, so an unclosed tag stays open into later lines.
    /// </summary>
    public bool _isInsideTag = false;

    public bool IsRunning = false;

    #region Settings

    [SerializeField]
    public UnityEvent OnType;

    [SerializeField]
    public UnityEvent OnTypeLineEnd;

    [SerializeField]
    public UnityEvent OnTypeComplete;

    [SerializeField]
    public UnityEvent OnTypeCallback;

    [SerializeField]
    public bool HideCursorOnComplete = false;

    [SerializeField]
    public Text ObjectToUpdate;

    [SerializeField]
    public TextMeshProUGUI TextMeshProToUpdate;

    [SerializeField]
    public string CursorCharacter = "_";

    [SerializeField]
    public string AlternateCursorCharacter = "";

    [SerializeField]
    public float AlternateCursorSpeed = 0.75f;

    [SerializeField]
    public PrintTextSettings defaultSettings;

    public List<string> _fullText = new List<string>();
    public Action Callback { get; private set; }
    public Action _lastCallback = null;

    #endregion


    public Coroutine _changeCursorCoroutine;
    public Coroutine _updateTextCoroutine;
    public Coroutine _updateLineCoroutine;

    /// <summary>
    /// Assigned only by Run(text, ...), so calling Run() directly reuses the last settings.
    /// </summary>
    public PrintTextSettings _currentSettings;

    public void Run()
    {
        if (IsRunning)
        {
            return;
        }

        OnType?.Invoke();

        if ((_fullText == null || _fullText.Count == 0) && !string.IsNullOrEmpty(ObjectToUpdate.text))
        {
            _fullText.Clear();
            _fullText.Add(ObjectToUpdate.text);
        }

        // With nothing to print the run never starts: no coroutines start, IsRunning stays false
        // and Callback is not invoked.
        if (_fullText == null || _fullText.Count == 0)
        {
            if (_currentSettings.clear)
            {
                TextMeshProToUpdate.text = string.Empty;
                ObjectToUpdate.text = string.Empty;
            }
        }
        else
        {
            IsRunning = true;
            // A null _mainText makes ChangeCursor wait for the first finished line.
            if (_currentSettings.clear)
            {
                _mainText = null;
            }
            _changeCursorCoroutine = StartCoroutine(ChangeCursor());
            _updateTextCoroutine = StartCoroutine(UpdateText());
        }

    }

    /// <summary>
    /// Prints the message's text with its own settings; the printer shows every message type alike.
    /// </summary>
    public void PrintText(HUD_TextPrintMessage message, byte messageType)
    {
        Run(message.Text.String, null, message.Settings);
    }

    public void Run(string text, System.Action onPrintCompleteCallback = null, PrintTextSettings newSettings = null)
    {
        Debug.Assert(text != null, "Error in PrintText . text!=null");
        _currentSettings = newSettings != null ? newSettings : defaultSettings;
        _fullText.Clear();
        // Text ending in a newline gives an empty last line, which still takes one letter wait and
        // its end-of-line pause.
        string[] lines = text.Split('\n');
        foreach (string s in lines)
        {
            Debug.Log("Line is [" + s + "]");
            _fullText.Add(s);
        }
        Debug.Log("Number of lines [" + _fullText.Count + "]");
        Callback = onPrintCompleteCallback;
        Run();
    }

    public void OnDisable()
    {
        Stop();
    }

    /// <summary>
    /// Shows only the completed lines, dropping any partial line and cursor, and ends without
    /// invoking Callback.
    /// </summary>
    public void Stop()
    {
        if (_changeCursorCoroutine != null)
        {
            StopCoroutine(_changeCursorCoroutine);
        }
        if (_updateTextCoroutine != null)
        {
            StopCoroutine(_updateTextCoroutine);
        }
        if (_updateLineCoroutine != null)
        {
            StopCoroutine(_updateLineCoroutine);
        }

        ObjectToUpdate.text = _mainText;
        CursorCharacter = "";
        IsRunning = false;
    }

    /// <summary>
    /// Unlike Stop, leaves any running coroutines in place.
    /// </summary>
    public void Clear()
    {
        _mainText = null;
        ObjectToUpdate.text = null;
        CursorCharacter = "";
        IsRunning = false;
    }

    public void OnEnable()
    {
        _mainText = null;
    }

    /// <summary>
    /// Reloads five timing values of defaultSettings from InGameConfig whenever Callback changes,
    /// including when Complete resets it to null.
    /// </summary>
    public void Update()
    {
        if (Callback != _lastCallback)
        {
            defaultSettings.doubleDotDelay = InGameConfig.Instance.PrintEffectDoubleDotDelay;
            defaultSettings.endLineWait = InGameConfig.Instance.PrintEffectEndLineWait;
            defaultSettings.endOfTextWait = InGameConfig.Instance.PrintEffectEndOfTextWait;
            defaultSettings.letterInterval = InGameConfig.Instance.PrintEffectLetterInterval;
            defaultSettings.startOfTextWait = InGameConfig.Instance.PrintEffectStartOfTextWait;

            _lastCallback = Callback;
        }
    }

    /// <summary>
    /// This coroutine waits until _mainText is non-null before doing anything. OnEnable, Clear() and
    /// a print with the clear setting reset it to null, and UpdateLine only fills it at the end of
    /// each line.
    /// </summary>
    public IEnumerator ChangeCursor()
    {
        ObjectToUpdate.text = "";

        while (_mainText == null)
        {
            yield return null;
        }

        if (_currentSettings.clear)
        {
            ObjectToUpdate.text = "";
        }
        else
        {
            ObjectToUpdate.text = _mainText;
        }

        yield return new WaitForSeconds(_currentSettings.startOfTextWait);

        // Blinks only if the cursor differs from the alternate one at this point. It then toggles
        // between empty and AlternateCursorCharacter every AlternateCursorSpeed seconds until the
        // coroutine is stopped.
        if (CursorCharacter != AlternateCursorCharacter)
        {
            while (true)
            {
                CursorCharacter = "";
                yield return new WaitForSeconds(AlternateCursorSpeed);
                CursorCharacter = AlternateCursorCharacter;
                yield return new WaitForSeconds(AlternateCursorSpeed);
            }
        }
    }

    /// <summary>
    /// Stops the blink, sets CursorCharacter according to HideCursorOnComplete, and runs Callback
    /// once before clearing it.
    /// </summary>
    public void Complete()
    {
        IsRunning = false;

        if (_changeCursorCoroutine != null)
        {
            StopCoroutine(_changeCursorCoroutine);
            _changeCursorCoroutine = null;
        }

        if (!HideCursorOnComplete)
        {
            CursorCharacter = "_";
        }
        else
        {
            CursorCharacter = "";
        }

        if (Callback != null)
        {
            Callback();
            Callback = null;
        }
    }

    public IEnumerator UpdateText()
    {
        int lineCount = 0;
        // Iterates over a copy, so edits to _fullText during a print do not affect this run.
        foreach (string line in _fullText.ToArray())
        {
            _updateLineCoroutine = StartCoroutine(UpdateLine(line, lineCount));
            yield return _updateLineCoroutine;

            // Counts frames: each pass fires OnTypeCallback and waits one frame, so an endLineWait
            // of 0.3 gives one frame and 2.5 gives three.
            for (int i = 0; i < _currentSettings.endLineWait; i++)
            {
                OnTypeCallback?.Invoke();
                yield return null;
            }
            lineCount++;
        }
        yield return new WaitForSeconds(_currentSettings.endOfTextWait);
        Complete();
    }

    public IEnumerator UpdateLine(string line, int lineCount)
    {
        // Length + 1 passes draw the line from empty to full; for "Hi" the prefixes are "", "H"
        // and "Hi". The checks below look at line[i], the next character to appear.
        for (int i = 0; i < line.Length + 1; i++)
        {

            ObjectToUpdate.text = _mainText + "\n" + line.Substring(0, i) + CursorCharacter;

            if (SkipTags(line, i))
            {

            }
            else
            {
                if (line.Length > i && line[i] == '.')
                {
                    PlayVoiceCue("Next");
                }
                // A pause is taken when the next character is a space after a period and a
                // non-period character follows it. Since line[i + 1] is then not a period, the
                // choice rests on i < Length - 4. For "Hi. Go" (space at 3, length 6) that is
                // false, so doubleDotDelay is waited PrintEffectTextDotCount times. For "Hi.
                // Going" (length 9) it is true, so one doubleDotDelay is waited.
                if (i < line.Length && i > 0 && line[i - 1] == '.' && line[i] == ' ')
                {
                    if (line.Length - i > 1)
                    {
                        if (line[i + 1] != '.')
                        {
                            //terimnate this as this is series of dots .....
                            if (i < line.Length - 4 && !(line[i + 1] == '.' && line[i + 2] == '.' && line[i + 3] == '.'))
                                yield return new WaitForSeconds(_currentSettings.doubleDotDelay);
                            else
                                for (int d = 0; d < InGameConfig.Instance.PrintEffectTextDotCount; ++d)
                                    yield return new WaitForSeconds(_currentSettings.doubleDotDelay);
                        }
                    }
                }

                // Spaces take no time and fire no OnType; other characters wait letterInterval
                // seconds PrintEffectCoroutineIterationCount times.
                if (SkipLetter(line, i))
                {

                }
                else
                {
                    OnType?.Invoke();
                    for (int d = 0; d < InGameConfig.Instance.PrintEffectCoroutineIterationCount; ++d)
                        yield return new WaitForSeconds(_currentSettings.letterInterval);
                }
            }
        }

        OnTypeLineEnd?.Invoke();

        // Appending the full line only here is what releases ChangeCursor's wait.
        _mainText += "\n" + line;
    }

    /// <summary>
    /// Counts both brackets as tag characters: for "&lt;b&gt;Hi", indices 0 to 2 return true and 3
    /// returns false. At i equal to Length, the last character is read again.
    /// </summary>
    public bool SkipTags(string l, int i)
    {
        if (l.Length == 0)
        {
            return false;
        }
        char curchar = l[i != l.Length ? i : i - 1];
        bool result = false;
        if (_isInsideTag)
        {
            result = true;
            if (curchar == '>')
            {
                _isInsideTag = false;
            }
        }
        else
        {
            if (curchar == '<')
            {
                result = true;
                _isInsideTag = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Sets the global FMOD Studio parameter "Voice": 0 for "Start", and 1 for "Next" or any other
    /// id.
    /// </summary>
    public void PlayVoiceCue(string id)
    {
        float value = 1;

        switch (id)
        {
            case "Start":
                value = 0;
                break;
            case "Next":
                value = 1;
                break;
        }

        RuntimeManager.StudioSystem.setParameterByName("Voice", value);
    }

    public bool SkipLetter(string l, int i)
    {
        if (l.Length == 0)
        {
            return false;
        }
        char curchar = l[i != l.Length ? i : i - 1];
        bool result = false;
        if (curchar == ' ')
        {
            result = true;
        }
        return result;
    }


}
