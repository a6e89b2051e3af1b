/*
 * Nests a static AppData class in main, holding one static XInt field.
 */
using kairo.unity.secure;

public class main
{
    public static class AppData
    {
        public static XInt m_IsPaySuccess_removeAD;
    }
}
