using System;

/// <summary>
/// The UI's shared parts: the error dialogs.
/// </summary>
public class UiManager
{
    private static UiManager _instance;

    public static UiManager Instance => _instance ??= new UiManager();

    public readonly ErrorModalSpawner ErrorModals = new ErrorModalSpawner();

    /// <summary>
    /// Shows error dialogs.
    /// </summary>
    public class ErrorModalSpawner
    {
        public int Shown { get; private set; }

        public event Action OnGenericError;

        public void OnSpawnGenericErrorModal()
        {
            Shown++;
            OnGenericError?.Invoke();
        }
    }
}
