/*
 * Records per-frame FPS and memory readings while recording is on and writes them to a CSV file in
 * StreamingAssets when recording ends. Update polls the keyboard each frame: F toggles the Graphy
 * manager, and H starts or stops a recording. StartRecording hides the Graphy object, clones both
 * monitors and copies their public fields and properties into the clones. Update then reads those
 * clones into the frame list until EndRecording restores Graphy and writes the rows out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using SYSALIN.Ship.Modules;
using Code.Gameplay.Player;
using Opsive.Shared.Utility;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.InputSystem;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// An order of -1000 makes Unity call this component's Awake and Update before those of scripts
/// left at the default order of 0.
/// </summary>
[DefaultExecutionOrder(-1000)]
public class FramerateDataExporter : MonoBehaviour
{
    /// <summary>
    /// StartRecording replaces this with a new list, so each CSV file holds only the frames from
    /// its own recording.
    /// </summary>
    public List<FrameData> frames;
    public bool isRecordingData;
    public GameObject RecordingDataIndicator;

    [SerializeField] GraphyManager graphyManager;
    [SerializeField] G_FpsMonitor fpsMonitor;
    [SerializeField] G_RamMonitor ramMonitor;
    /// <summary>
    /// These copies are created by StartRecording, and Update reads them only while isRecordingData
    /// is true.
    /// </summary>
    G_FpsMonitor fpsMonitorLocalCopy;
    G_RamMonitor ramMonitorLocalCopy;
    [SerializeField] Key activeToggleKey;
    [SerializeField] Key presetToggleKey;
    [SerializeField] Key toggleRecordKey;

    /// <summary>
    /// Set from OnApplicationFocus. Pressing H starts a recording only while the window has focus,
    /// but H stops a recording whether or not the window has focus.
    /// </summary>
    public bool focused = false;
    
    /// <summary>
    /// Holds one sample per recorded frame. The field order matches the column order of the CSV
    /// header written in EndRecording.
    /// </summary>
    public struct FrameData
    {
        public float CurrentFps;
        public float AverageFps;
        public float Framerate1Pct;
        public float Framerate01Pct;
        public float AllocatedRam;
        public float ReservedRam;
        public float MonoRam;
    }
    
    // Preset stuff:
    public List<GraphyManager.ModulePreset> PresentedPresets;
    /// <summary>
    /// Index into graphyManager.ModulesPresets. TogglePreset wraps it back to 0 after the last
    /// entry; with 3 presets it goes 0, 1, 2, 0.
    /// </summary>
    public int currentPresetIndex = 0;

    /// <summary>
    /// Passing true to FindObjectOfType also finds inactive objects. Keyboard.current is used
    /// without a null check, so a keyboard device must be present when this runs.
    /// </summary>
    public void Awake()
    {
        graphyManager = FindObjectOfType<GraphyManager>(true);
        fpsMonitor = FindObjectOfType<G_FpsMonitor>(true);
        ramMonitor = FindObjectOfType<G_RamMonitor>(true);
        Keyboard keyboard = Keyboard.current;
        activeToggleKey = keyboard.fKey.keyCode;
        presetToggleKey = keyboard.gKey.keyCode;
        toggleRecordKey = keyboard.hKey.keyCode;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset from the Inspector, so
    /// the same lookups fill the serialized references there.
    /// </summary>
    public void Reset()
    {
        graphyManager = FindObjectOfType<GraphyManager>(true);
        fpsMonitor = FindObjectOfType<G_FpsMonitor>(true);
        ramMonitor = FindObjectOfType<G_RamMonitor>(true);
        Keyboard keyboard = Keyboard.current;
        activeToggleKey = keyboard.fKey.keyCode;
        presetToggleKey = keyboard.gKey.keyCode;
        toggleRecordKey = keyboard.hKey.keyCode;
    }

    void OnApplicationFocus(bool isFocused)
    {
        focused = isFocused;
    }  

    /// <summary>
    /// Returns true only when all three keys went down in this same frame. Keys pressed on
    /// different frames, or held down from earlier, do not count.
    /// </summary>
    public bool CheckFor3KeyPress(Key key1, Key key2, Key key3)
    {
        if(Keyboard.current[key1].wasPressedThisFrame && Keyboard.current[key2].wasPressedThisFrame && Keyboard.current[key3].wasPressedThisFrame) return true;
        return false;
    }

    void TogglePreset()
    {
        currentPresetIndex++;
        // Advance first, then wrap, so the preset applied is always a valid index into
        // ModulesPresets.
        if (currentPresetIndex >= graphyManager.ModulesPresets.Count)
        {
            currentPresetIndex = 0;
        }
        graphyManager.ModulesState = graphyManager.ModulesPresets[currentPresetIndex];
    }
    
    void Update()
    {
        if(Keyboard.current.fKey.wasPressedThisFrame)
        {
            graphyManager.enabled = !graphyManager.enabled;
        }

        if (Keyboard.current.hKey.wasPressedThisFrame)
        {
            // While recording, H always stops and writes the file. When idle, H starts a recording
            // only if the window has focus.
            if (isRecordingData) EndRecording();
            else if(focused)
            {
                StartRecording();
            }
        }

        // One row is appended per rendered frame, so the list grows with frame count. At 60 fps,
        // ten minutes gives about 36,000 rows.
        if (isRecordingData)
        {
            frames.Add(new FrameData
            {
                CurrentFps = fpsMonitorLocalCopy.CurrentFPS,
                AverageFps = fpsMonitorLocalCopy.AverageFPS,
                Framerate1Pct = fpsMonitorLocalCopy.OnePercentFPS,
                Framerate01Pct = fpsMonitorLocalCopy.Zero1PercentFps,
                AllocatedRam = ramMonitorLocalCopy.AllocatedRam,
                ReservedRam = ramMonitorLocalCopy.ReservedRam,
                MonoRam = ramMonitorLocalCopy.MonoRam
            });
        }
    }

    /// <summary>
    /// Uses reflection to copy every public field and every public, non-indexed property that has
    /// both a getter and a setter from source to target. Both components must have the exact same
    /// runtime type, or this throws before copying anything.
    /// </summary>
    public void CopyClassValues(MonoBehaviour sourceComp, MonoBehaviour targetComp)
    {
        if(sourceComp.GetType() != targetComp.GetType())
        {
            throw new Exception($"Components are not the same and therefore no values can be copied. Source Component Type: {sourceComp.GetType()}, Target Component Type: {targetComp.GetType()}");
        }
        var fields = sourceComp.GetType().GetFields();
        foreach(var field in fields)
        {
            var value = field.GetValue(sourceComp);
            field.SetValue(targetComp, value);
        }

        var properties = sourceComp.GetType().GetProperties();
        foreach(var porperty in properties)
        {
            // Indexers are skipped because GetValue would need index arguments. Read-only and
            // write-only properties are skipped because they cannot be both read and written.
            if (!porperty.CanRead || !porperty.CanWrite || porperty.GetIndexParameters().Length > 0) continue;
            var value = porperty.GetValue(sourceComp);
            porperty.SetValue(targetComp, value, null);
        }
    }

    public void StartRecording()
    {
        // The Graphy object stays hidden for the whole recording and is shown again in
        // EndRecording.
        graphyManager.gameObject.SetActive(false);
        
        isRecordingData = true;
        RecordingDataIndicator.SetActive(true);
        // Instantiate clones the monitor's whole GameObject and returns the matching component.
        // The clone is disabled right after the copy, so Unity stops calling its Update.
        fpsMonitorLocalCopy = Instantiate(fpsMonitor);
        CopyClassValues(fpsMonitor, fpsMonitorLocalCopy);
        fpsMonitorLocalCopy.enabled = false;
        ramMonitorLocalCopy = Instantiate(ramMonitor);
        CopyClassValues(ramMonitor, ramMonitorLocalCopy);
        ramMonitorLocalCopy.enabled = false;
        frames = new List<FrameData>();
    }

    public void EndRecording()
    {
        graphyManager.gameObject.SetActive(true);
        
        isRecordingData = false;
        RecordingDataIndicator.SetActive(false);
        // The file name carries the local time down to the second. FileMode.CreateNew throws if a
        // file with that name already exists, for example when two recordings end within the same
        // second.
        using(var fileStream = new System.IO.FileStream(Application.streamingAssetsPath + $"/FramerateData_{DateTime.Now.ToString("dd-MM-yyyy hh-mm-ss")}.csv", System.IO.FileMode.CreateNew))
        {
            var writer = new System.IO.StreamWriter(fileStream);
            writer.WriteLine("FPS,Average FPS,1% lows,0.1% lows,Allocated RAM,Reserved RAM,Mono Used RAM");
            foreach(var frame in frames)
            {
                writer.WriteLine($"{frame.CurrentFps},{frame.AverageFps},{frame.Framerate1Pct},{frame.Framerate01Pct},{frame.AllocatedRam},{frame.ReservedRam},{frame.MonoRam}");
            }
            // Closing the writer flushes its buffered rows into the stream before the using block
            // disposes the FileStream. Without the flush, the last rows could be lost.
            writer.Close();
        }
        
    }
}
