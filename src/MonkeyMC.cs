namespace Assets.MonkeyScript
{
    public class MonkeyMC
    {
        public class PatchNode
        {
            public int index;
            public int len;
            public byte[] bytesPatch;
        }

        /// <summary>True while a game data update waits for the server's answer.</summary>
        public static bool B_GameUpdateWaiting;
    }
}
