/*
 * Holds a comparable value whose writes pass through validators and an optional merge step before
 * listeners hear of them. Assigning Value calls RequestChange, which runs IsChangeValidated over
 * ChangeValidators, stores ChangeApplier's result (or the new value itself) and calls
 * NotifyChange. ForceChange skips the validators and asks only ForceChangeValidator. While a check
 * runs, isValidating and pendingValue record the request, so a validator that asks for the same
 * value again returns at once instead of recursing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public abstract partial class ChangeResponsive<T> : ChangeResponsiveBase where T : IComparable {
	[UnityEngine.SerializeField]
	public T currentValue;
	public List<Func<T, T, bool>> ChangeValidators;
	public Func<T, T, T> ChangeApplier;

	public Action<T> OnChange;
	public Action OnChangeDeclined;
	/// <summary>
	/// A label naming this value for people reading logs and the inspector.
	/// </summary>
	public string Name;

	public T Value {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return currentValue; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { RequestChange(value); }
	}

	public abstract Func<T, T, bool> ForceChangeValidator { get; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsChangeValidated(T newValue) {
		if (ChangeValidators == null)
			return true;
		T oldValue = currentValue;
		// Looping over a copy lets a validator add or remove validators during the check; the
		// first false ends it.
		foreach (var validator in ChangeValidators.ToArray()) {
			if (!validator(oldValue, newValue))
				return false;
		}
		return true;
	}
	/// <summary>
	/// Takes the value without asking the change validators; only the type's own
	/// ForceChangeValidator may refuse it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ForceChange(T newValue) {
		if (!ForceChangeValidator(currentValue, newValue))
			return;
		currentValue = newValue;
		NotifyChange(currentValue);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RequestChange(T newValue, bool skipValidation = false, Action onSuccess = null,
		Action onFail = null) {
		if (!skipValidation && ChangeValidators != null) {
			if (isValidating && Equals(pendingValue, newValue))
				return;
			bool wasValidating = isValidating;
			T wasPending = pendingValue;
			isValidating = true;
			pendingValue = newValue;
			try {
				if (!IsChangeValidated(newValue)) {
					OnChangeDeclined?.Invoke();
					onFail?.Invoke();
					return;
				}
			}
			finally {
				// Restoring these in finally means a nested or throwing validation leaves the
				// outer request's guard as it was.
				isValidating = wasValidating;
				pendingValue = wasPending;
			}
		}

		T oldValue = currentValue;
		currentValue = ChangeApplier != null ? ChangeApplier(oldValue, newValue) : newValue;
		// A changed value always notifies; an unchanged one notifies only if ForceChangeValidator
		// accepts the pair. onSuccess runs in both cases.
		if (!Equals(oldValue, currentValue) || ForceChangeValidator(oldValue, currentValue))
			NotifyChange(currentValue);
		onSuccess?.Invoke();
	}
	public abstract override byte[] GetBytes();
	public abstract override void SetFromBytes(byte[] bytes);
}
