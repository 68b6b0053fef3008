/*
 * Pairs a tag with an int weight.
 */
using System;
using Gameplay.Tags;

[Serializable]
public class TagPriority
{
    public CsTag Tag;
    public int Weight;
}
