/*
 * Runs scenario actions on behalf of a classifier. Each action keeps the ClassifierData that owns
 * it, that owner's id and its own index within the owner. Subclasses supply Invoke, which receives
 * the classifier context. Validate and Deactivate are empty hooks for subclasses to override.
 * Validate overrides can use the two ThrowIfInvalid helpers to report bad fields, but those
 * helpers only write through Debug.LogError and never throw, so validation continues past a
 * failure.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public abstract partial class AbstractScenarioClassifierAction : IClassifierLogic
	{
		/// <summary>
		/// Hidden in the inspector. ToString and the validation messages read this field, and
		/// ToString calls a method on it, so it must be set before ToString is used.
		/// </summary>
		[HideInInspector] public ClassifierData classifierOwner;

		[HideInInspector] public string classifierId;

		/// <summary>
		/// The classifier data this action belongs to.
		/// </summary>
		public ClassifierData Owner => classifierOwner;

		/// <summary>
		/// Position of this action within its owner; ToString prints it in brackets.
		/// </summary>
		public int localIndex;

		/// <summary>
		/// Actions of one entry run in order of this number, lowest first.
		/// </summary>
		public int Priority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Deactivate(bool gracefulShutdown)
		{
		}

		public abstract void Invoke(Classifier.ClassifierContext context);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Validate()
		{
		}

		public int LocalIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => localIndex;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => localIndex = value;
		}

		public string ClassifierId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => classifierId;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => classifierId = value;
		}

		/// <summary>
		/// f is the failure test: a true result means t is invalid. A given customError replaces
		/// the built message, and the owner's name appears in the built message only when an owner
		/// is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ThrowIfInvalid<T>(T t, string name, Func<T, bool> f, string customError = null)
		{
			if (f(t))
			{
				switch (classifierOwner)
				{
					case null:
						Debug.LogError(customError ?? $"ERROR validating action ({name})");
						break;
					default:
						Debug.LogError(customError ?? $"ERROR validating action (Classifier Owner: {classifierOwner.name} Action: {name})");
						break;
				}
			}
		}

		/// <summary>
		/// Logs when t is null. When an owner is set, the owner's classifier is logged first, as a
		/// separate error line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ThrowIfInvalid<T>(T t, string name)
		{
			// UnityEngine.Object has its own == operator, so a destroyed Unity object also counts
			// as null here; other types fall through to the plain null check.
			if (t is UnityEngine.Object unityObject)
			{
				if (unityObject == null)
				{
					switch (classifierOwner)
					{
						case null:
							Debug.LogError($"ERROR validating null action of name ({name})");
							break;
						default:
							Debug.LogError($"ERROR validating classifier data owner Classifier: {classifierOwner.classifier}");
							Debug.LogError($"ERROR validating null action of name ({name})");
							break;
					}
				}
			}
			else if (t == null)
			{
				switch (classifierOwner)
				{
					case null:
						Debug.LogError($"ERROR validating null action of name ({name})");
						break;
					default:
						Debug.LogError($"ERROR validating classifier data owner Classifier: {classifierOwner.classifier}");
						Debug.LogError($"ERROR validating null action of name ({name})");
						break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetDescription()
		{
			return string.Empty;
		}

		/// <summary>
		/// Appends the owner's text, then the index in brackets. If the owner's ToString gives X
		/// and localIndex is 3, the result is X[3].
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			var stringBuilder = new StringBuilder();
			stringBuilder.Append(classifierOwner.ToString());
			stringBuilder.Append("[");
			stringBuilder.Append(localIndex);
			stringBuilder.Append("]");

			return stringBuilder.ToString();
		}
	}
}
