using UnityEngine;
/// <summary>
/// Holds a single root value; source, root and _successor (the next layer that a decorator
/// forwards to) are names for the same field.
/// </summary>
public class ChainOfResponsibility<T>
{
    public T root;

    public T source
    {
        get => root;
        set => root = value;
    }

    public T _successor
    {
        get => root;
        set => root = value;
    }

    public void SetRoot(T root)
    {
        this.root = root;
    }
    public T GetRoot()
    {
        return root;
    }
}
