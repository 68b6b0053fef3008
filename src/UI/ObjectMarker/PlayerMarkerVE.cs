/*
 * World-space marker for another player. It follows the ObjectMarkerData position lifted by Offset
 * and shows the player's name, platform icon, a speaking indicator and a blocked label. Setup and
 * Toggle(true) clone each part from uIE's template, put it in container and detach it again.
 * Init(ObjectMarkerData, player) then fills in the name, the platform and a name color fetched
 * from the player's remote data. SetBlockState swaps the name for the blocked label, MarkerHide
 * scales the name text, and the voice subscription drives the speaking indicator.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Client.PlayerData;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using Opsive.UltimateCharacterController.Game;
using UI.Core;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Pool;
using UnityEngine.UIElements;
using PlayerInfo = SYSALIN.Game.PlayerInfo;

namespace UI.ObjectMarker
{
    public class PlayerMarkerVE : BaseMarkerVE, IObjectMarkerContainer
    {
        public ObjectMarkerData _data;
        /// <summary>
        /// Added on top of the data position; Init(MarkerData) overwrites it with HeightOffset
        /// straight up.
        /// </summary>
        public Vector3 Offset = new Vector3(0f, 4f, 0f);
        public VisualElement _speaking;
        public Label _playerName;
        public Label _distanceLabel;
        public Label _blockedLabel;
        public LabelSizer _labelSizer;
        public PlatformIcon _platformIcon;
        /// <summary>
        /// Name scale used by MarkerHide: x while hidden, y otherwise.
        /// </summary>
        public Vector2 _textScaleRange = new Vector2(0.5f, 1f);
        public Photon.Realtime.Player _player;
        /// <summary>
        /// While set, SetVisibility acts on each _labels entry instead of on the container.
        /// </summary>
        public bool _blocked = false;
        public bool growWhenCentered = true;
        public bool destroyed;
        public bool isPlayer;

        /// <summary>
        /// The document whose template every part of the marker is instantiated from.
        /// </summary>
        public UIDocument uIE;
        public VisualElement container = new VisualElement();
        public List<VisualElement> _labels = new List<VisualElement>();
        public VisualElement _logo = new VisualElement();

        public ObjectMarkerData Data
        {
            get => _data;
            set => _data = value;
        }

        /// <summary>
        /// Resolved through HelperVEController from the data's WorldPos plus Offset.
        /// </summary>
        public override Vector3 WorldPos
        {
            get
            {
                return HelperVEController.Instance.GetWorldPosition(_data.WorldPos, Offset);
            }
        }

        /// <summary>
        /// Each part comes from its own instantiation of the whole template. Each is added to
        /// container and then detached, except _distanceLabel, which stays in container.
        /// </summary>
        public override void Setup(AttachToPanelEvent ev)
        {
            base.Setup(ev);
            growWhenCentered = false;
            _speaking = uIE.visualTreeAsset.Instantiate().Q<VisualElement>("speaking");
            _playerName = uIE.visualTreeAsset.Instantiate().Q<Label>("playerName");
            _distanceLabel = uIE.visualTreeAsset.Instantiate().Q<Label>("distanceLabel");
            _blockedLabel = uIE.visualTreeAsset.Instantiate().Q<Label>("blockedLabel");
            _labelSizer = uIE.visualTreeAsset.Instantiate().Q<LabelSizer>();
            _platformIcon = (PlatformIcon)uIE.visualTreeAsset.Instantiate().Q("platformIcon");
            container.Add(_speaking);
            container.Add(_playerName);
            container.Add(_distanceLabel);
            container.Add(_labelSizer);
            container.Add(_blockedLabel);
            container.Add(_platformIcon);
            _speaking.RemoveFromHierarchy();
            _playerName.RemoveFromHierarchy();
            _blockedLabel.RemoveFromHierarchy();
            _labelSizer.RemoveFromHierarchy();
            _platformIcon.RemoveFromHierarchy();


            // Starts with the local platform; Init replaces it with the marked player's platform.
            _platformIcon.SetIcon(PUNNetworkManager.instance.currentPlatform);

            _labels.Remove(_logo);
            _logo.RemoveFromHierarchy();
        }

        /// <summary>
        /// AddToRenderQueue runs on every call, so calling Init again for the same marker queues it
        /// again. player.TagObject must be a UserEntity or the cast throws.
        /// </summary>
        /// <summary>
        /// A name marker for a local actor: it follows the actor's transform at the given height
        /// and shows the actor's name.
        /// </summary>
        public void Init(MarkerData markerData)
        {
            Data = new ObjectMarkerData
            {
                FollowTarget = markerData.Transform,
                isFollowingTransform = markerData.Transform != null,
                MarkerName = markerData.ActorName,
            };
            Offset = Vector3.up * markerData.HeightOffset;
            if (_playerName != null)
                _playerName.text = markerData.ActorName;
        }

        /// <summary>
        /// Needs Setup to have run, since it writes into _playerName and _platformIcon. The name
        /// color arrives asynchronously. A known ProjectionID uses the first color set's
        /// secondaryTint, while an unknown id or a failed fetch sets a color with components above
        /// 1. A missing key or a null cosmetic leaves the color unchanged.
        /// </summary>
        public virtual void Init(ObjectMarkerData data, Photon.Realtime.Player player)
        {
            Data = data;

            _player = player;
            HelperVEController.instance.AddToRenderQueue(uIE);
            _playerName.SetText(player.NickName);
            _platformIcon.SetIcon(VoipManager.Instance.Platform(player));

            RemoteSyncVariables.instance.GetRemoteData(((UserEntity)player.TagObject).EntityKey, i =>
            {
                if(i.TryGetValue(UI.MainHUD.PlayerDataHelper.projectionColorKey, out var cos))
                {
                    var cosMap = CatalogWrapper.instance.GetProjectionColorsMap().CosMapByProj;
                    var cosm = JsonUtility.FromJson<ProjectionColorCosmetic>(cos.Value);
                    if(cosm != null)
                    {
                        if(cosMap.TryGetValue(cosm.ProjectionID, out var colors))
                        {
                            _playerName.style.color = colors[0].secondaryTint;
                        }
                        else
                        {
                            _playerName.style.color = new Color(2.4f, 2.4f, 2.4f, 1f);
                        }
                    }
                }
            },
            (_) =>
            {
                _playerName.style.color = new Color(2.4f, 2.4f, 2.4f, 1f);
            });
        }

        /// <summary>
        /// true rebuilds every part as Setup does, replacing the references with fresh clones and
        /// also detaching _distanceLabel. false detaches all parts without replacing them.
        /// </summary>
        public void Toggle(bool state)
        {
            if (state)
            {
                growWhenCentered = false;
                _speaking = uIE.visualTreeAsset.Instantiate().Q<VisualElement>("speaking");
                _playerName = uIE.visualTreeAsset.Instantiate().Q<Label>("playerName");
                _distanceLabel = uIE.visualTreeAsset.Instantiate().Q<Label>("distanceLabel");
                _blockedLabel = uIE.visualTreeAsset.Instantiate().Q<Label>("blockedLabel");
                _labelSizer = uIE.visualTreeAsset.Instantiate().Q<LabelSizer>();
                _platformIcon = (PlatformIcon)uIE.visualTreeAsset.Instantiate().Q("platformIcon");
                container.Add(_speaking);
                container.Add(_playerName);
                container.Add(_distanceLabel);
                container.Add(_labelSizer);
                container.Add(_blockedLabel);
                container.Add(_platformIcon);
                _speaking.RemoveFromHierarchy();
                _playerName.RemoveFromHierarchy();
                _distanceLabel.RemoveFromHierarchy();
                _blockedLabel.RemoveFromHierarchy();
                _labelSizer.RemoveFromHierarchy();
                _platformIcon.RemoveFromHierarchy();
                _labels.Remove(_logo);
                _logo.RemoveFromHierarchy();
            }
            else
            {
                _playerName.RemoveFromHierarchy();
                _distanceLabel.RemoveFromHierarchy();
                _blockedLabel.RemoveFromHierarchy();
                _labelSizer.RemoveFromHierarchy();
                _platformIcon.RemoveFromHierarchy();
                _logo.RemoveFromHierarchy();
                _speaking.RemoveFromHierarchy();
            }
        }

        /// <summary>
        /// Distances of 99999999 or more are skipped; others are formatted with ToSIString using
        /// the m unit.
        /// </summary>
        public void OnDistanceUpdated(float dist)
        {
            if (dist < 99999999f)
            {
                UpdateDistanceLabel(dist.ToSIString("m"));
            }
        }

        public void UpdateDistanceLabel(string text)
        {
        }

        /// <summary>
        /// When not blocked, it toggles the container's visibility and enabled state; when blocked,
        /// it toggles each _labels entry instead. Picking is set to Ignore in every case, so the
        /// marker takes no pointer events.
        /// </summary>
        public override void SetVisibility(bool state)
        {
            if (!_blocked)
            {
                container.visible = state;
                container.SetEnabled(state);
                pickingMode = state ? PickingMode.Ignore : PickingMode.Ignore;
            }
            else
            {
                UnityEngine.Debug.Log($"[BLOCKED {ToString()}]");
                _labels.ForEach(i =>
                {
                    UnityEngine.Debug.Log($"[{i.name}] {i.pickingMode}");
                    i.visible = state;
                    i.SetEnabled(state);
                    i.pickingMode = PickingMode.Ignore;
                });
            }
        }

        /// <summary>
        /// Shows the marker before storing the flag, so that call still takes the unblocked branch.
        /// Afterwards exactly one of the name and the blocked label is visible.
        /// </summary>
        public void SetBlockState(bool state)
        {
            SetVisibility(true);
            _blocked = state;
            _playerName.visible = !_blocked;
            _blockedLabel.visible = _blocked;

        }

        /// <summary>
        /// With the default range, hiding gives scale 0.5 and outline 0.85. A name over 16
        /// characters gets ceil(11.2 × 0.5) = 6 px. Shorter names get 1.2 × LabelSizer font size ÷
        /// length × scale, so a 24 px base and 8 characters at scale 1 give ceil(3.6) = 4 px.
        /// </summary>
        public void MarkerHide(bool doHide)
        {
            var sz = doHide ? _textScaleRange.x : _textScaleRange.y;
            _playerName.style.scale = new StyleScale(new Scale(new Vector2(sz, sz)));
            _playerName.style.unityTextOutlineWidth = 1.7f * sz;
            if(_playerName.text.Length > 16)
            {
                _playerName.style.fontSize = new StyleLength(Length.Pixels(Mathf.CeilToInt(11.2f * sz)));
            }
            else
            {
                _playerName.style.fontSize = new StyleLength(Length.Pixels(Mathf.CeilToInt(1.2f * LabelSizer.instance.fontSize / _playerName.text.Length * sz)));
            }
        }

        public override string ToString() => $"PLAYER NAME UI {_playerName.text}";

        /// <summary>
        /// Adds or removes the highlighted class on the name, the blocked label and the container
        /// together, and hover also drives SetVisibility.
        /// </summary>
        public override void OnPlayerHover(bool state)
        {
            UnityEngine.Debug.LogError($"PLAYER SOINDASIOFNIOASIONF JAIN NB {_playerName} {_blockedLabel} {container}");
            if (state == true)
            {
                _playerName.AddToClassList("highlighted");
                _blockedLabel.AddToClassList("highlighted");
                container.AddToClassList("highlighted");
                SetVisibility(true);
            }
            else
            {
                _playerName.RemoveFromClassList("highlighted");
                _blockedLabel.RemoveFromClassList("highlighted");
                container.RemoveFromClassList("highlighted");
                SetVisibility(false);
            }
        }

        /// <summary>
        /// Each call adds another handler, so it must be paired one-for-one with UnSubscribeToVoip.
        /// The handler ignores other players' cloud ids, so only this marker's player toggles it.
        /// </summary>
        public void SubscribeToVoip()
        {
            VoipManager.Instance.OnPlayerSpeak += SpeechDetected;
        }
        /// <summary>
        /// Shows or hides only through style visibility, so the speaking element keeps its layout
        /// space either way.
        /// </summary>
        public void SpeechDetected(string cloudID, bool isSpeaking)
        {
            if (_player.CloudId() != cloudID) return;
            _speaking.style.visibility = isSpeaking ? (StyleEnum<Visibility>) Visibility.Visible : (StyleEnum<Visibility>) Visibility.Hidden;
        }
        public void UnSubscribeToVoip()
        {
            VoipManager.Instance.OnPlayerSpeak -= SpeechDetected;
        }
    }
}
