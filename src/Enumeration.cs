/*
 * Base for named values that carry an integer id. CompareTo orders by id only, and an argument
 * that is not an Enumeration throws on the cast.
 */
using System;

public abstract class Enumeration : IComparable
{
    public string name;
    public int id;

    public string Name
    {
        get => name;
        set => name = value;
    }

    public int Id
    {
        get => id;
        set => id = value;
    }

    public override string ToString()
    {
        return name;
    }

    public int CompareTo(object other)
    {
        return id.CompareTo(((Enumeration)other).id);
    }
}
