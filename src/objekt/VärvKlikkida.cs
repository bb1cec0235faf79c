namespace CNotepad.objekt
{
    /// <summary>
    /// Delegate type for callbacks that receive a single integer value.
    /// </summary>
    public delegate void VärvKlikkida(int nVärv);
}
