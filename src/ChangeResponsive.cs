using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public abstract partial class ChangeResponsive<T> : ChangeResponsiveBase where T : IComparable {
	[UnityEngine.SerializeField]
	public T currentValue;
	/// <summary>
	/// Unity cannot serialize delegates, so the validators, ChangeApplier, OnChange and
	/// OnChangeDeclined are never saved and must be wired up at runtime.
	/// </summary>
	public List<Func<T, T, bool>> ChangeValidators;
	public Func<T, T, T> ChangeApplier;

	public Action<T> OnChange;
	public Action OnChangeDeclined;

	public T Value {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { }
	}

	/// <summary>
	/// Each subclass supplies its own validator for forced changes.
	/// </summary>
	public abstract Func<T, T, bool> ForceChangeValidator { get; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsChangeValidated(T newValue) { return default; }
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ForceChange(T newValue) { }
	/// <summary>
	/// Validation is skipped only when asked. The callbacks are optional and may be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RequestChange(T newValue, bool skipValidation = false, Action onSuccess = null,
		Action onFail = null) { }
	/// <summary>
	/// These are declared abstract override, so every concrete subclass has to provide its own byte
	/// form.
	/// </summary>
	public bool _delayActions;
	public bool _hasDelayedChange;

	/// <summary>
	/// While set, reactions to a change wait; clearing it runs them once with the value then held.
	/// </summary>
	public bool DelayActions {
		get => _delayActions;
		set {
			_delayActions = value;
			if (!value && _hasDelayedChange) {
				_hasDelayedChange = false;
				OnChange?.Invoke(currentValue);
			}
		}
	}

	public T Get() => currentValue;

	/// <summary>
	/// Takes the new value when every registered condition allows the change from the old one
	/// (or at once with skipValidation), then runs the reactions (or keeps them for later while
	/// DelayActions is set).
	/// </summary>
	public void Set(T newValue, bool skipValidation = false) {
		var oldValue = currentValue;
		if (!skipValidation && ChangeValidators != null) {
			foreach (var validator in ChangeValidators.ToArray()) {
				if (!validator(oldValue, newValue)) {
					OnChangeDeclined?.Invoke();
					return;
				}
			}
		}
		currentValue = ChangeApplier != null ? ChangeApplier(oldValue, newValue) : newValue;
		if (DelayActions)
			_hasDelayedChange = true;
		else
			OnChange?.Invoke(currentValue);
	}

	/// <summary>
	/// Back to the type's default value, without asking the conditions.
	/// </summary>
	public void Reset() {
		Set(default, true);
	}

	public void Register(Func<T, T, bool> condition) {
		(ChangeValidators ??= new List<Func<T, T, bool>>()).Add(condition);
	}

	public void UnregisterCondition(Func<T, T, bool> condition) {
		ChangeValidators?.Remove(condition);
	}

	public void ReactToChange(Action<T> reaction) {
		OnChange += reaction;
	}

	public void UnregisterReaction(Action<T> reaction) {
		OnChange -= reaction;
	}

	public abstract override byte[] GetBytes();
	public abstract override void SetFromBytes(byte[] bytes);
}
