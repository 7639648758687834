// Stand-in for the rate-me plug-in: records the levels reported complete and shows no dialog.
using System.Collections.Generic;

namespace WelbeVel.Rateme
{
    public class RatemeLevelHandler
    {
        static RatemeLevelHandler instance;
        public readonly List<string> completed = new List<string>();
        public static RatemeLevelHandler GetInstance() { return instance ?? (instance = new RatemeLevelHandler()); }
        public void CompleteLevelWithoutDialog(string level) { completed.Add(level); UnityEngine.Debug.Log("rate record: " + level); }
    }
}
