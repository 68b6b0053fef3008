/*
 * Checks that the health bar's UXML traits copy the name attribute, add a fill child ahead of an
 * outline child, and take the fill's starting x scale from the health-fill attribute, and that
 * SetHealth divides current by maximum health to rescale the fill.
 */
using System.Collections.Generic;
using SYSALIN.Client.UI.Terminals;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>The terminal health bar: its UXML traits build the fill and outline, and SetHealth scales the fill.</summary>
public class HealthBarElementTests
{
    /// <summary>
    /// Attribute source for the traits backed by a dictionary: only the keys given are found, and
    /// any other attribute lookup returns false.
    /// </summary>
    private sealed class Bag : IUxmlAttributes
    {
        private readonly Dictionary<string, string> _values;

        public Bag(Dictionary<string, string> values) { _values = values; }

        public bool TryGetAttributeValue(string attributeName, out string value) => _values.TryGetValue(attributeName, out value);
    }

    [Fact]
    public void TraitsBuildFillUnderOutlineAndHealthScalesTheFill()
    {
        var bar = new HealthBarElement();
        var bag = new Bag(new Dictionary<string, string> { { "name", "hull" }, { "health-fill", "0.5" } });

        new HealthBarElement.Traits().Init(bar, bag, CreationContext.Default);

        Assert.Equal("hull", bar.name);
        Assert.Equal(new[] { "fill", "outline" }, new[] { bar[0].name, bar[1].name });
        Assert.Same(bar.barFill, bar.Q("fill"));
        Assert.Equal(new Vector3(0.5f, 1f, 1f), bar.barFill.resolvedStyle.scale.value);

        // 30 of 120 normalizes to 0.25, which both the stored value and the fill's x scale must
        // show.
        bar.SetHealth(30f, 120f);
        Assert.Equal(0.25f, bar._normalizedHealth);
        Assert.Equal(0.25f, bar.barFill.style.scale.value.value.x);
    }
}
