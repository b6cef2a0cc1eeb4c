namespace MellaVik
{
    /// <summary>
    /// Called by the template dialog after a template was loaded into the unit, so the open tabs reload.
    /// </summary>
    public delegate void RefreshDialogDelegate();
}
