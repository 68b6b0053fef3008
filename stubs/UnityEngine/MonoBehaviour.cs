// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): scripts with messages, coroutines and Invoke, run by Engine's frame loop.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base class of the scripts. The engine calls its messages (Awake, OnEnable, Start, Update, ...) by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// In this stub these are plain auto-properties with no logic of their own. In Unity,
        /// setting useGUILayout to false skips the GUI layout phase, and runInEditMode lets the
        /// script run in the editor outside play mode.
        /// </summary>
        public bool useGUILayout { get; set; } = true;
        public bool runInEditMode { get; set; }

        private System.Threading.CancellationTokenSource m_DestroySource;

        /// <summary>A token that is cancelled once the behaviour is destroyed (read after destruction it is already cancelled).</summary>
        public System.Threading.CancellationToken destroyCancellationToken
        {
            get
            {
                m_DestroySource ??= new System.Threading.CancellationTokenSource();
                if (m_Destroyed && !m_DestroySource.IsCancellationRequested)
                {
                    m_DestroySource.Cancel();
                }
                return m_DestroySource.Token;
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if ((object)m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            if ((object)m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine, methodName);
        }

        [Obsolete("StartCoroutine_Auto has been deprecated. Use StartCoroutine instead")]
        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Scheduler.Stop(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                Scheduler.Stop(routine);
            }
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.Stop(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Scheduler.StopAll(this);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f && repeatRate != 0f)
            {
                throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            }
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return Scheduler.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Scheduler.IsInvoking(this, methodName);
        }
    }

    /// <summary>Exception thrown by the engine.</summary>
    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>Thrown when a destroyed object or an unset reference is used.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException()
        {
        }

        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    /// <summary>Thrown when a component is missing.</summary>
    public class MissingComponentException : Exception
    {
        public MissingComponentException()
        {
        }

        public MissingComponentException(string message) : base(message)
        {
        }
    }

    /// <summary>Thrown when a serialized reference is unset.</summary>
    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException()
        {
        }

        public UnassignedReferenceException(string message) : base(message)
        {
        }
    }
}
