/*
 * Draws a level as three slots: the first t use shopk2, the rest shopk1.
 */
using UnityEngine;

public class ShopBuyLevelCtrl : MonoBehaviour
{
    public tk2dSprite[] level;

	public void SetLevel (int t)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i < t)
				level[i].SetSprite("shopk2");
			else
				level[i].SetSprite("shopk1");
		}
	}
}
