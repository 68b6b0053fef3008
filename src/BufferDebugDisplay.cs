/*
 * Draws four thin UI bars that show the buffer state of one AudioToFmod: its write index, last
 * read position, a latency marker and a reverse marker. AudioToFmod.Awake adds this component and
 * calls Init, which stores the source and registers it with UnitySystemDebugger. Update builds the
 * bars on its first run. From then on it moves and resizes them every frame from the source's
 * public fields, and it does nothing while the sound length is zero.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.UI;

public class BufferDebugDisplay : MonoBehaviour
{
	public Image writing;
	public Image reading;
	public Image latency;
	public Image latencyReverse;
	public AudioToFmod fmod;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init(AudioToFmod fmod)
	{
		try
		{
			Profiler.BeginSample("BufferDebugDisplay - Init");
			this.fmod = fmod;
			UnitySystemDebugger.AddDebugOutput(SystemUtils.TheOutput, true, fmod);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update()
	{
		try
		{
			Profiler.BeginSample("BufferDebugDisplay - Update");
			// writing stands for all four bars, since they are always created together in this
			// block.
			if (writing == null)
			{
				GameObject writingObject = new GameObject("image", typeof(RectTransform), typeof(Image));
				writingObject.transform.parent = transform;
				RectTransform writingRect = writingObject.GetComponent<RectTransform>();
				writing = writingObject.GetComponent<Image>();
				writing.raycastTarget = false;
				writing.color = Color.green;
				writingRect.localPosition = Vector3.zero;
				// Each bar starts 1 unit wide and 100 high, with its pivot at the bottom centre,
				// so a width change grows it equally to both sides.
				writingRect.sizeDelta = new Vector2(1, 100);
				writingRect.pivot = new Vector2(0.5f, 0);
				GameObject readingObject = new GameObject("image", typeof(RectTransform), typeof(Image));
				readingObject.transform.parent = transform;
				reading = readingObject.GetComponent<Image>();
				reading.raycastTarget = false;
				reading.color = Color.yellow;
				RectTransform readingRect = readingObject.GetComponent<RectTransform>();
				readingRect.localPosition = Vector3.zero;
				readingRect.sizeDelta = new Vector2(1, 100);
				readingRect.pivot = new Vector2(0.5f, 0);
				GameObject latencyObject = new GameObject("image", typeof(RectTransform), typeof(Image));
				latencyObject.transform.parent = transform;
				latency = latencyObject.GetComponent<Image>();
				latency.raycastTarget = false;
				latency.color = new Color(1, 0.5f, 0.5f, 0.65f);
				RectTransform latencyRect = latencyObject.GetComponent<RectTransform>();
				latencyRect.localPosition = Vector3.zero;
				latencyRect.sizeDelta = new Vector2(1, 100);
				latencyRect.pivot = new Vector2(0.5f, 0);
				GameObject latencyReverseObject = new GameObject("image", typeof(RectTransform), typeof(Image));
				latencyReverseObject.transform.parent = transform;
				latencyReverse = latencyReverseObject.GetComponent<Image>();
				latencyReverse.raycastTarget = false;
				latencyReverse.color = new Color(1, 0.5f, 0.5f, 0.45f);
				RectTransform latencyReverseRect = latencyReverseObject.GetComponent<RectTransform>();
				latencyReverseRect.localPosition = Vector3.zero;
				latencyReverseRect.sizeDelta = new Vector2(1, 100);
				latencyReverseRect.pivot = new Vector2(0.5f, 0);
				readingObject.SetActive(true);
				latencyObject.SetActive(true);
				latencyReverseObject.SetActive(true);
				writingObject.SetActive(true);
			}
			// A zero length means no sound has been configured yet. It also keeps the modulo by
			// length × 2 below from dividing by zero.
			if (fmod.soundInfo.length == 0)
				return;
			// Wraps within twice the sound length. For example, with length 48000,
			// lastReadPosition 1000 and target 2400, the result is (96000 − 3400) % 96000 = 92600.
			uint latencyPosition = (fmod.soundInfo.length * 2 - (fmod.lastReadPosition + fmod.targetLatencySamples)) % (fmod.soundInfo.length * 2);
			// Adds the capped timing value, at most systemSampleRate − 1, to the queued sample
			// count, subtracts the target latency, then wraps like latencyPosition.
			uint reversePosition = (uint)(((int)Mathf.Min((float)(fmod.systemSampleRate - 1), DebugLogTextAlt.timing.totalMilliSeconds * 47.5f) + fmod.loadedSamples.Count) - (int)fmod.targetLatencySamples) % (fmod.soundInfo.length * 2);
			// Larger indices sit further left. With Screen.width 1920 and index 20000, x is 1920 −
			// (100 + 100) = 1720.
			writing.rectTransform.localPosition = new Vector3((float)Screen.width - ((float)fmod.writeSampleIndex / 200f + 100f), 0, 0);
			reading.rectTransform.localPosition = new Vector3((float)Screen.width - ((float)fmod.lastReadPosition / 200f + 100f), 0, 0);
			latency.rectTransform.localPosition = new Vector3((float)Screen.width - ((float)latencyPosition / 200f + 100f), 0, 0);
			latencyReverse.rectTransform.localPosition = new Vector3((float)Screen.width - ((float)reversePosition / 200f + 100f), 0, 0);

			// The width is scaled against SAMPLE_SIZE_LIMIT. For example, 512 queued samples with
			// a limit of 1024 give a width of 500.
			writing.rectTransform.sizeDelta = new Vector2((float)fmod.loadedSamples.Count / fmod.SAMPLE_SIZE_LIMIT * 1000, 100);
			reading.rectTransform.sizeDelta = new Vector2((float)fmod.targetLatencySamples / fmod.SAMPLE_SIZE_LIMIT * 1000, 100);
			latency.rectTransform.sizeDelta = new Vector2((float)fmod.targetLatencySamples / fmod.SAMPLE_SIZE_LIMIT * 1000, 100);
			latencyReverse.rectTransform.sizeDelta = new Vector2((float)(fmod.systemSampleRate - fmod.targetLatencySamples) / fmod.SAMPLE_SIZE_LIMIT * 1000, 100);
		}
		finally
		{
			Profiler.EndSample();
		}
	}
}
