// Stand-in for the anti-cheat library's secured int: it only holds the value.
namespace kairo.unity.secure
{
    public struct XInt
    {
        int value;

        public static explicit operator XInt(int value)
        {
            XInt x;
            x.value = value;
            return x;
        }
    }
}
