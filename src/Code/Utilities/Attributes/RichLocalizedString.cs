/*
 * An attribute for fields or properties; it can request a multi-line preview.
 */
using System;

namespace Code.Utilities.Attributes
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class RichLocalizedString : Attribute
	{
		public bool MultiLinePreview;
	}
}
