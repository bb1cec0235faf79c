/*
 * Delegate type for callbacks that receive a single string value.
 */
namespace CNotepad.objekt
{
    public delegate void ElementKlikkida(string strVäärtus);
}
