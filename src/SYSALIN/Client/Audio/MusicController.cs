/*
 * Holds the music tracks and decides which are active. Awake publishes the component through
 * Instance. Start initializes every track in musicList, which fills _musicInstanceMap, and
 * subscribes to game-state and objective events. Tracks are looked up by event path and added to
 * or removed from _activeStack, which is kept in order from highest to lowest priority. Every
 * started track is played, not just the top one, while the fade helpers act only on the track at
 * index 0. Update forwards each frame to the tracks' custom triggers.
 */
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Game.Scenarios;
using SYSALIN.Network;

namespace SYSALIN.Client.Audio
{
	/// <summary>
	/// With Enter, music stops when the last collider leaves a MusicTrigger. With Stay, it stops in
	/// any frame that has no collider inside.
	/// </summary>
	public enum TriggerCondition
	{
		Enter,
		Stay,
	}

	public class MusicController : UnityEngine.MonoBehaviour
	{
		public const string GLOBAL_FADE_EVENT = "event:/MusicFade";
		public const string GLOBAL_FADE_PARAMETER = "Fade";
		public const string CROSS_FADE_PARAMETER = "Crossfade";

		public static MusicController Instance
		{
			get => _instance;
			set => _instance = value;
		}

		public static MusicController _instance;

		[UnityEngine.SerializeField] public List<Music> musicList;

		[UnityEngine.SerializeField, FMODUnity.EventRef(MigrateTo = "wreckMusicEventReference")]
		public string wreckMusicEvent;

		[UnityEngine.SerializeField] public EventReference wreckMusicEventReference;
		public readonly Dictionary<string, Music> _musicInstanceMap = new();
		/// <summary>
		/// Ordered by descending priority, with the newest track first among equal priorities.
		/// </summary>
		public readonly List<Music> _activeStack = new();

		public Music PregameMusic
		{
			// Null when no track of musicList has this path, which StartMusic ignores.
			get { return GetMusic(new EventReference { Path = "event:/MusicPhase_Pregame" }); }
		}

		public Music TallyScreenPositive
		{
			get { return GetMusic(new EventReference { Path = "event:/MusicPhase_TallyScreenPositive" }); }
		}

		public Music TallyScreenNegative
		{
			get { return GetMusic(new EventReference { Path = "event:/MusicPhase_TallyScreenNegative" }); }
		}

		public float globalFadeValue { get; }

		public void Awake()
		{
			Instance = this;
		}

		public void Start()
		{
			// Runs before any track is initialized and only acts if _activeStack already holds a
			// track.
			FadeOutAllMusic();

			foreach (Music music in musicList)
			{
				music.Initialize(this);
			}

			//CurrentGameClient.Entity.GameLoopStateMachine shouldn't be used here because of the pregame start issue.
			//Need to wait till game is done being loaded to tap into the state changed. 
			LocalGameState.Instance.OnLocalGameStateChanged += OnLocalGameStateChanged;
			Objective.OnObjectiveStateChanged += OnObjectiveStateChanged;
		}

		public void OnLocalGameStateChanged(IState oldState, IState newState)
		{
			// Transitions where the old or new state is null are ignored.
			if (oldState != null && newState != null)
			{
				if (newState.StateName != null && newState.StateName == "Lobby")
				{
					StopMusic(TallyScreenNegative);
					StopMusic(TallyScreenPositive);
				}
				else if (newState.StateName != null && newState.StateName == "Post Game")
				{
					if (SYSALIN.Game.ClientGame.Current != null && SYSALIN.Game.ClientGame.Current.GameOutcome != null)
					{
						// Outcome false plays the negative tally and true plays the positive one.
						// A null outcome is excluded just above, so in that case neither tally
						// starts.
						bool gameOutcome = SYSALIN.Game.ClientGame.Current.GameOutcome.GetValueOrDefault();

						if (gameOutcome == false)
						{
							StopMusic(TallyScreenPositive);
							StartMusic(TallyScreenNegative);
						}
						else
						{
							StopMusic(TallyScreenNegative);
							StartMusic(TallyScreenPositive);
						}
					}
				}
			}
		}

		public void Update()
		{
			foreach (Music music in musicList)
			{
				if (music.customTrigger != null)
				{
					music.customTrigger.UpdateTrigger();
				}
			}
		}

		public void OnDestroy()
		{
			LocalGameState.Instance.OnLocalGameStateChanged -= OnLocalGameStateChanged;
			Objective.OnObjectiveStateChanged -= OnObjectiveStateChanged;
			FadeOutAllMusic();
		}

		public void OnObjectiveStateChanged(Objective objective, ObjectiveState state)
		{
			// Any objective reaching Completed starts the positive tally and stops the pregame and
			// negative tracks.
			if (state == ObjectiveState.Completed)
			{
				StartMusic(TallyScreenPositive);
				StopMusic(PregameMusic);
				StopMusic(TallyScreenNegative);
			}
		}

		public Music GetMusic(EventReference eventNameReference)
		{
			// Only the path is used as the key, the reference's Guid is ignored, and an unknown
			// path gives null.
			_musicInstanceMap.TryGetValue(eventNameReference.Path, out Music musicInstance);
			return musicInstance;
		}

		public void FadeInAllMusic()
		{
			if (_instance._activeStack.Count > 0)
			{
				_activeStack[0].Play();
			}
		}

		public void FadeOutAllMusic()
		{
			if (_instance._activeStack.Count > 0)
			{
				_activeStack[0].Stop();
			}
		}

		public void StartMusic(Music music)
		{
			if (music == null)
				return;

			// Example with priorities [5, 3]. A new track of priority 3 fails against 5, matches 3
			// at index 1 and gives [5, 3 new, 3 old]; a new track of priority 1 matches nothing
			// and is appended.
			for (var i = 0; i < _activeStack.Count; i++)
			{
				Music musicInstance = _activeStack[i];
				if (music.priority >= musicInstance.priority)
				{
					music.Play();
					_activeStack.Insert(i, music);
					return;
				}
			}

			music.Play();
			_activeStack.Add(music);
		}

		public void StopMusic(Music music)
		{
			// Only a track found in the stack is stopped, and List.Remove takes its first
			// occurrence. Null or unknown tracks change nothing.
			if (_activeStack.Remove(music))
			{
				music.Stop();
			}
		}

		public static float GetGlobalFadeValue()
		{
			// Without a live controller the fade value defaults to 1.
			return _instance != null ? _instance.globalFadeValue : 1f;
		}


		public void TEST_FadeIn()
		{
			if (_instance != null)
			{
				_instance.FadeInAllMusic();
			}
		}

		public void TEST_FadeOut()
		{
			if (_instance != null)
			{
				_instance.FadeOutAllMusic();
			}
		}
	}
}
