using SYSALIN.Space;
using Sirenix.OdinInspector;
using System;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    [Serializable]
    public class SceneLoaderDefinition
    {
        public string sceneName;
        public bool makeActive;
        public bool unloadOnExit;
    }
}
