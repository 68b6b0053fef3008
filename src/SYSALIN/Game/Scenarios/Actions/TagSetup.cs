/*
 * A serializable list of tag references with two text forms. ToString gives "tags=[...]" with
 * names joined by "|", or NULL when the list is null. GetTagNames joins the names with ", ".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ResourceAssets;

using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Scenarios.Actions {
	[Serializable]
	public class TagSetup {
		[ResourceAssets.CsTagRef]
		public List< ResourceAssets.ScriptableObjectRef> tags;

		public override string ToString() {
			
			return
			$"tags=[{(tags == null ? "NULL" : string.Join("|", tags.Select(x => x.aqquiredObjectReference.name)))}]";
		}

		public string GetTagNames() {
			return EnumerableExtensions.JoinToString(tags.Select(x => x.aqquiredObjectReference.name), ", ");
		}
	}
}
