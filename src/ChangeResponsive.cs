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
	/// <summary>
	/// A label naming this value for people reading logs and the inspector.
	/// </summary>
	public string Name;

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
	public abstract override byte[] GetBytes();
	public abstract override void SetFromBytes(byte[] bytes);
}
