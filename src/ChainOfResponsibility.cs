using UnityEngine;
/// <summary>
/// Holds a single root value; source and root are two names for the same field.
/// </summary>
public class ChainOfResponsibility<T>
{
    public T root;

    public T source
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
