using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;
using Sirenix.OdinInspector;

namespace SYSALIN.Input
{
    /// <summary>
    /// Contains a reference to the InputAction Asset, and the input action assets ID's and their states of being.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/InputActionsGameConfigTable")]
    public class InputActionsGameConfigTable : ScriptableObject, IInputActionMapRequest
    {
        //The script stores information for enabling or disabling actions on an ID basis.

        [FormerlySerializedAs("InputActionAsset")]
        [SerializeField]
        public InputActionAsset inputActionAsset;

        //Creates a list of InputActionEntries where Input actions are listed by ID.
        [FormerlySerializedAs("List")]
        [SerializeField]
        public List<InputActionEntry> list = new List<InputActionEntry>();

        /// <summary>
        /// This is called to set up the assets and apply the correct states after awake is finished.
        /// </summary>
        public void Initialize()
        {
            //Checks to make sure the asset I expect to load always loads, otherwise the game shows an asset error. 
            if (inputActionAsset == null)
            {
                // Without the asset no action can be found, so the whole list is skipped.
                Debug.LogError("CharacterInput Asset could not init because action asset is null. Fix in editor.");
                return;
            }

            // Entries are applied in list order; if two entries share an Id, the later one wins.
            for (int i = 0; i < list.Count; i++)
            {
                //Searches the asset by ID for a specific section of input to activate and deactivate.
                InputAction inputAction = inputActionAsset.FindAction(list[i].Id);

                if (inputAction == null)
                {
                    Debug.LogError($"Input Action Entry {list[i].Id} not found amongst Input Action Asset");
                    // A missing Id is logged and skipped so the other entries are still applied.
                    continue;
                }

                InputStateRequestType activeValue = list[i].Active;

                //Enables disabled input maps, or disables enabled maps.
                switch (activeValue)
                {
                    // Any state other than Active or Inactive leaves the action as it is.
                    case InputStateRequestType.Active:
                        inputAction.Enable();
                        break;
                    case InputStateRequestType.Inactive:
                        inputAction.Disable();
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the requested state to every listed action.
        /// </summary>
        /// <param name="stateRequestType"></param>
        public void ChangeState(InputStateRequestType stateRequestType)
        {
            // Unlike Initialize, this sets every listed action to the same state and ignores each
            // entry's own Active value.
            for (int i = 0; i < list.Count; i++)
            {
                switch (stateRequestType)
                {
                    case InputStateRequestType.Active:
                        // Null-conditional: ids not found in the asset are skipped silently, with
                        // no log.
                        inputActionAsset.FindAction(list[i].Id)?.Enable();
                        break;
                    case InputStateRequestType.Inactive:
                        inputActionAsset.FindAction(list[i].Id)?.Disable();
                        break;
                }
            }
        }

        public void RepopulateList()
        {
        }
        
        /// <summary>
        /// Finds a specific input action entry out of a list by using the ID and linears through the list to check. 
        /// Could be more optimized as a dictionary.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool FindEntryByPath(List<InputActionEntry> list, string id, out InputActionEntry result)
        {
            // Linear scan with an ordinal, case-sensitive match; the first matching entry wins.
            for (int i = 0; i < list.Count; i++)
            {
                InputActionEntry inputActionEntry = list[i];

                //Uses the path string to return an input action that was enabled or loaded
                if (inputActionEntry.Id.Equals(id))
                {
                    result = inputActionEntry;
                    return true;
                }
            }

            // On a miss, result is the default entry with a null Id.
            result = default;

            return false;
        }

        /// <summary>
        /// Finds an input action asset by its ID to return the asset for accessing actions or enabling
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public InputAction FindAction(string id)
        {
            InputActionEntry inputActionEntry;

            if (FindEntryByPath(list, id, out inputActionEntry))
            {
                // Looks up by the stored Id, which equals the given id, so the table lookup only
                // limits which actions can be returned.
                return inputActionAsset.FindAction(inputActionEntry.Id);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Entry in the input actions by their state as active and inviting to the "Find Action" calls
        /// </summary>
        [Serializable]
        public struct InputActionEntry
        {
            //The id should be a combination of the InputActionAsset ID and the ActionID to make sure all actions are unique,
            //pasring can then be figured out by ID including asset and ID including the asset ID as well. Ex: Gameplay.Mine
            [FormerlySerializedAs("id")]
            [FormerlySerializedAs("path")] 
            public string Id;
            
            /// <summary>
            /// Old serialized names are kept so assets saved under them still load into these
            /// fields.
            /// </summary>
            [FormerlySerializedAs("active")]
            public InputStateRequestType Active;
        }
    }
}
