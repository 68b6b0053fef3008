using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using UnityEngine.InputSystem.Controls;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

namespace SYSALIN
{
    /// <summary>
    /// Service Management
    /// </summary>
    public class Services : MonoBehaviour
    {
        public static Queue<string> _log = new Queue<string>();
        public static Services Instance = null;
        public static bool IsInitialized = false;
        public List<IService> _services = new List<IService>();
        
        /// Begins the service initialization process. 
        public IEnumerator Start()
        {
            // Services survive scene loads so that ticking and shutdown go on after the next scene
            // is loaded.
            DontDestroyOnLoad(gameObject);
            Instance = this;

            Log("Start initialization");
            _services.Add(SystemPlatform.Instance);
            _services.Add(SettingsManager.Instance);
            _services.Add(SYSALIN.Input.InputService.Instance);

            // Startup all the services!
            foreach (var svc in _services)
            {
                IEnumerator initialization;
                try
                {
                    initialization = svc.Initialize();
                }
                catch
                {
                    Log("SVC fail");
                    DumpLog();
                    yield break;
                }

                yield return initialization;
            }

            Log("Services initialized!");
            Log("Log down the log, one by one...");
            while (_log.Count > 0)
            {
                _log.Dequeue();
                yield return null;
            }
            
            IsInitialized = true;
            // Build index 1 is loaded once every service has initialized.
            SceneManager.LoadScene(1); // Load the next scene.
        }
        
        /// Ticks services using Unity's Update.
        public void Update()
        {
            // Tick runs only after initialization completes, using unscaled time so a paused
            // timescale does not stop services.
            if (!IsInitialized) return;
            foreach (var svc in _services) svc.Tick(Time.unscaledDeltaTime);
        }
        
        // Disposes of the services once unloading starts.
        public void OnDestroy()
        {
            foreach (var svc in _services)
            {
                svc.Shutdown();
            }
        }
        
        public static void Log(string text)
        {
            Debug.Log($"[{nameof(Services)}] {text}");
            _log.Enqueue(text);
        }

        /// Gets a service of a specific type. Use this instead of creating instances of services.
        public T GetService<T>() where T : IService
        {
            // SingleOrDefault throws if more than one service of the type is registered, and
            // returns null when none is.
            return _services.OfType<T>().SingleOrDefault();
        }

        /// If the service is loading slowly, we can dump the log for debugging.
        public void DumpLog()
        {
            Debug.Log(" - - - - - - - - - - - - ");
            Debug.Log(string.Join(", ", _log.ToArray()));
            Debug.Log(" - - - - - - - - - - - - ");
        }
        
        public KeyControl _altKey;
    }
}
