/*
 * Parses an input interaction string such as "Hold(duration=0.4),Tap" into a list of keys, each
 * with an optional map of float parameters. Empty or whitespace input gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class InputInteractionParser
{
    public static List<InputInteraction> Parse(string value)
    {
        var result = new List<InputInteraction>();
        if (string.IsNullOrWhiteSpace(value))
            return result;

        // Splits only on commas that are not followed by a ')' before the next '(', so commas
        // inside parentheses stay with their entry; empty pieces are dropped.
        var entries = Regex.Split(value, @",(?![^(]*\))").Where(e => e.Length > 0);
        foreach (var entry in entries)
        {
            var data = entry.Split('(');
            var key = data[0].Trim();
            // An entry named Processors is stored under the key Gamepad.
            if (key == "Processors")
                key = "Gamepad";
            Dictionary<string, float> parameters = null;

            // Parameters are parsed only when the entry contains '='. The last character of the
            // text after '(' is cut off as the closing parenthesis, so "Hold(duration=0.4)" gives
            // {duration: 0.4}. Entries without '=' keep null Parameters.
            if (entry.Contains("="))
            {
                parameters = new();

                var dataEntries = data[1].Substring(0, data[1].Length - 1);
                var paramEntries = dataEntries.Split(new[] { ',' });

                foreach (var paramEntry in paramEntries)
                 {
                    var elem = paramEntry.Split('=');
                    var eKey = elem[0].Trim();
                    // Uses the invariant culture, so '.' is the decimal mark; a value that fails
                    // to parse is logged and left out.
                    if (float.TryParse(elem[1].Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var fvalue))
                        parameters[eKey] = fvalue;
                    else
                        Debug.LogWarning($"Warning: could not parse '{elem[0].Trim()}'");
                }
            }
            
            result.Add(new(key, parameters));
        }

        return result;
    }
}

public struct InputInteraction
{
    public string Key;
    public Dictionary<string, float> Parameters;
    
    public InputInteraction(string key, Dictionary<string, float> parameters)
    {
        Key = key;
        Parameters = parameters;
    }
}
