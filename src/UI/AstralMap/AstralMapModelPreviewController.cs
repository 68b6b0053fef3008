/*
 * Manages the 3D preview models for the map markers. Init reuses each marker's preview or spawns
 * one cloned from the current sun model; UpdateState, InSectorFocus, TargetFocus and
 * SetPreviewState then change scales, the animator hover flag and hologram values on a cylinder
 * renderer. _currentSun is shared state: UpdateSun and InSectorFocus replace it, Spawn clones it
 * and several methods color it, so a sun must be set before those calls. _focusedObj and
 * _selectedPreview track the hovered and selected previews.
 */
using UnityEngine;
using System.Collections.Generic;
using Code.Gameplay;
using SYSALIN.Game;

namespace UI.AstralMap
{
    public class AstralMapModelPreviewController : MonoBehaviour
    {
        public const string HOVERED_STATE = "astral-table-marker-hovered";

        public Transform Container;
        public Transform ExitAnchor;
        public Transform SunAnchor;
        public Transform FocusAnchor;
        public float FocusScale;
        public float SelectedScale;
        public float UnselectedScale;

        public GameObject FocusLight;

        /// <summary>
        /// Previews handled by this controller; lookups compare GameObjects by reference.
        /// </summary>
        public List<GameObject> _activePreviews;
        /// <summary>
        /// Previews destroyed by Clear.
        /// </summary>
        public List<GameObject> _unactivePreviews;
        public UIObjective _focusedObj;
        public GameObject _selectedPreview;
        public GameObject _currentSun;
        public bool _showing;
        public bool _isEndless;

        /// <summary>
        /// A marker with a preview keeps it, shrunk to the unselected scale and hidden; a marker
        /// without one gets a clone of the current sun.
        /// </summary>
        public void Init(List<UIObjective> objs, bool isEndless)
        {
            _isEndless = isEndless;

            foreach (UIObjective sector in objs)
            {
                if (sector.Preview)
                {
                    _activePreviews.Add(sector.Preview);

                    sector.Preview.transform.localScale = new Vector3(UnselectedScale, UnselectedScale, UnselectedScale);

                    sector.Preview.SetActive(false);

                    continue;
                }
                Spawn(sector);
            }
        }


        /// <summary>
        /// Active previews are only forgotten, while inactive ones are destroyed.
        /// </summary>
        public void Clear()
        {
            _activePreviews.Clear();
            _unactivePreviews.ForEach(x => Destroy(x));
            _unactivePreviews.Clear();
        }

        /// <summary>
        /// Outside endless mode the system's model gets its difficulty colors; the previous sun is
        /// hidden and the system's model becomes the active sun.
        /// </summary>
        public void UpdateSun(SolarSystem system)
        {
            if (!_isEndless)
            {
                AstralMapModelColorHandler preview = system._previewModel.GetComponent<AstralMapModelColorHandler>();
                if (preview)
                    preview.UpdateColor(system._system.SolarSystemDifficulty);
            }

            if (_currentSun)
                _currentSun.SetActive(false);

            _currentSun = system._previewModel;
            _currentSun.SetActive(true);
        }

        /// <summary>
        /// Ignores markers whose preview is not tracked. The sun's cylinder _Scale is set to 0
        /// first and only the Selected state sets it back to 1 with the selected tint, whose
        /// maximum comes from the state after Selected. None leaves the preview's active flag as it
        /// is.
        /// </summary>
        public void UpdateState(UIObjective a)
        {
            GameObject preview = _activePreviews.Find(x => x == a.Preview);

            if (!preview)
                return;

            AstralMapModelColorHandler currentMesh = _currentSun.GetComponent<AstralMapModelColorHandler>();
            MeshRenderer current = currentMesh.cylinderModelRenderer;
            current.material.SetFloat("_Scale", 0);

            switch (a.State)
            {
                case UIObjective.MapObjectState.None:
                    preview.GetComponent<Animator>().StopPlayback();
                    preview.GetComponent<Animator>().SetBool(HOVERED_STATE, false);
                    break;
                case UIObjective.MapObjectState.Default:
                    preview.SetActive(true);
                    preview.GetComponent<Animator>().StopPlayback();
                    preview.GetComponent<Animator>().SetBool(HOVERED_STATE, false);
                    break;
                case UIObjective.MapObjectState.Seen:
                case UIObjective.MapObjectState.Completed:
                    preview.SetActive(true);
                    preview.GetComponent<Animator>().StopPlayback();
                    preview.GetComponent<Animator>().SetBool(HOVERED_STATE, false);
                    break;
                case UIObjective.MapObjectState.Selected:
                    preview.SetActive(true);
                    preview.GetComponent<Animator>().SetBool(HOVERED_STATE, true);
                    current.material.SetColor("_HologramTintMinimum", UIObjective._objectiveStatesColor[UIObjective.MapObjectState.Selected]);
                    current.material.SetColor("_HologramTintMaximum", UIObjective._objectiveStatesColor[UIObjective.MapObjectState.Selected + 1]);
                    current.material.SetFloat("_collisionAlpha", 1);
                    current.material.SetFloat("_Scale", 1);
                    break;
            }
        }

        /// <summary>
        /// Clones the current sun under Container, hidden and not hovered, pinned to the marker's
        /// world position. Endless previews are scaled to 99.99999 and skip coloring; otherwise
        /// they get scale 2.75 and difficulty colors while solar generation runs.
        /// </summary>
        public void Spawn(UIObjective obj)
        {
            GameObject preview = Instantiate(_currentSun, Container);
            preview.SetActive(false);
            _activePreviews.Add(preview);

            preview.GetComponent<Animator>().SetBool(HOVERED_STATE, false);

            obj.Preview = preview;

            preview.GetComponent<ItemHover>()._localSpaceTarget = obj.transform.position;
            preview.GetComponent<ItemHover>()._setToTransform = true;
            preview.transform.localScale = Vector3.one * (_isEndless ? 99.99999f : 2.75f);

            if (_isEndless)
                return;

            AstralMapModelColorHandler currentMesh = preview.GetComponent<AstralMapModelColorHandler>();
            MeshRenderer current = currentMesh.cylinderModelRenderer;
            current.material.SetFloat("_Scale", 0);

            AstralMapModelColorHandler amh = preview.GetComponent<AstralMapModelColorHandler>();
            if (SceneGeneration.Get._isSolarRunning)
                amh.UpdateColor(obj.Sector.system_mod.SolarSystemDifficulty);
        }

        /// <summary>
        /// Moves the preview to the exit anchor and parents it there, so it follows that anchor.
        /// </summary>
        public void SetAtRotPos(UIObjective obj)
        {
            GameObject prev = obj.Preview;
            prev.transform.position = ExitAnchor.position;
            prev.transform.SetParent(ExitAnchor);
        }

        /// <summary>
        /// Ignores null. Zeros _Scale on every tracked preview, hides the old sun, and makes the
        /// marker's preview the new sun at focus scale with the selected tint; it is also
        /// remembered as the selected preview. The marker's preview must be tracked.
        /// </summary>
        public void InSectorFocus(UIObjective obj)
        {
            if (obj == null)
                return;

            GameObject preview = _activePreviews.Find(x => x == obj.Preview);

            foreach (GameObject previews in _activePreviews)
            {
                AstralMapModelColorHandler _currentMesh = previews.GetComponent<AstralMapModelColorHandler>();
                MeshRenderer _current = _currentMesh.cylinderModelRenderer;
                _current.material.SetFloat("_Scale", 0);
            }

            if (_currentSun)
                _currentSun.SetActive(false);
            
            AstralMapModelColorHandler currentMesh = preview.GetComponent<AstralMapModelColorHandler>();
            MeshRenderer current = currentMesh.cylinderModelRenderer;

            _currentSun = preview;
            _currentSun.SetActive(true);
            _currentSun.transform.localScale = new Vector3(FocusScale, FocusScale, FocusScale);

            if (_focusedObj != null && preview == _focusedObj.Preview)
            {
                preview.SetActive(true);
            }

            current.material.SetColor("_HologramTintMinimum", UIObjective._objectiveStatesColor[UIObjective.MapObjectState.Selected]);
            current.material.SetColor("_HologramTintMaximum", UIObjective._objectiveStatesColor[UIObjective.MapObjectState.Selected + 1]);
            current.material.SetFloat("_collisionAlpha", 1);
            current.material.SetFloat("_Scale", 1);

            _selectedPreview = _currentSun;
        }

        /// <summary>
        /// Selected and Completed markers get the selected look; the colors go onto the current
        /// sun's cylinder, not onto the marker's preview.
        /// </summary>
        public void Highlight(UIObjective obj, bool state)
        {
            UIObjective.MapObjectState s = obj._objState;
            SetPreviewState(obj.Preview, s == UIObjective.MapObjectState.Selected || s == UIObjective.MapObjectState.Completed);
        }

        /// <summary>
        /// Hides the sun and clears it, so methods that read _currentSun need a new sun first.
        /// </summary>
        public void InSectorUnfocus()
        {
            if (_currentSun)
                _currentSun.SetActive(false);
            
            _currentSun = null;
        }

        /// <summary>
        /// The focus scale applies only to a tracked preview, but the marker is recorded as focused
        /// either way.
        /// </summary>
        public void TargetFocus(UIObjective obj)
        {
            GameObject preview = _activePreviews.Find(x => x == obj.Preview);
            if(preview)
                preview.transform.localScale = new Vector3(FocusScale, FocusScale, FocusScale);

            _focusedObj = obj;
        }

        /// <summary>
        /// Goes back to the unselected scale unless the focused preview is the selected one;
        /// _focusedObj must be set.
        /// </summary>
        public void TargetUnfocus()
        {
            GameObject preview = _activePreviews.Find(x => x == _focusedObj.Preview);
            if (preview)
            {
                if(preview != _selectedPreview)
                    preview.transform.localScale = new Vector3(UnselectedScale, UnselectedScale, UnselectedScale);
            }

            _focusedObj = null;
        }

        public void OnEnable()
        {
        }

        public void OnDisable()
        {
        }

        /// <summary>
        /// Shrinks the selected preview and clears both selection and focus.
        /// </summary>
        public void UnselectSelected()
        {
            GameObject preview = _activePreviews.Find(x => x == _selectedPreview);
            if (preview)
                preview.transform.localScale = new Vector3(UnselectedScale, UnselectedScale, UnselectedScale);

            _selectedPreview = null;
            _focusedObj = null;
        }

        /// <summary>
        /// The color pair comes from the state table by selection. _collisionAlpha is 1 outside
        /// endless mode or when selected, so only an unselected endless preview gets 0.
        /// </summary>
        public void SetPreviewState(GameObject preview, bool selected)
        {
            AstralMapModelColorHandler currentMesh = _currentSun.GetComponent<AstralMapModelColorHandler>();
            MeshRenderer current = currentMesh.cylinderModelRenderer;
            current.material.SetColor("_HologramTintMinimum", UIObjective._objectiveStatesColor[selected ?
                UIObjective.MapObjectState.Selected :
                UIObjective.MapObjectState.Completed]);
            current.material.SetColor("_HologramTintMaximum", UIObjective._objectiveStatesColor[selected ?
                UIObjective.MapObjectState.Selected + 1 :
                UIObjective.MapObjectState.Completed + 1]);
            current.material.SetFloat("_collisionAlpha", !_isEndless || selected ? 1 : 0);
            current.material.SetFloat("_Scale", 1);

        }
    }
}
