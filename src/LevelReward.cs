/*
 * Holds inspector-assigned references for a reward panel, including a LevelRewardDetail template;
 * it has no logic.
 */
#pragma warning disable 0618
using UnityEngine;

public class LevelReward : MonoBehaviour
{
    public UILabel title;
	public GameObject background;
    public GameObject parent;

    public LevelRewardDetail template;
    public UILabel emptyLabel;
    
	public GameObject BgParent;
	public UISprite tempalteBg;
    public UISpriteAnimation fireLineAnimation;
	
}
