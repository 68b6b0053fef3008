/// <summary>
/// A listener of a two-argument event, such as an ability and whether it started or stopped.
/// </summary>
public delegate void Observer<in T1, in T2>(T1 arg1, T2 arg2);
