using UnityEngine;

public partial class HandBookPage
{
    /// <summary>
    /// Re-reads this page's level from GameData, so the net lines follow the saved data.
    /// </summary>
    void LoadNet()
    {
        level = GameData.returnLevel(pageName);
    }
}
