/*
 * Shows up to three reward icons for an online-reward step, reading the step's config from
 * onlinerewardsConfigManager and each item's config from ItemConfigManager. Each of the three
 * slots is shown and filled when its item id is above zero and hidden otherwise. The number of
 * shown slots then picks a centred horizontal layout.
 */
using UnityEngine;

public class OnlineRewardTips : MonoBehaviour 
{
    public GameObject iconinfo1;
    public GameObject iconinfo2;
    public GameObject iconinfo3;

    public void showRewardInfo(int step)
    {
        // Step 0 leaves the icons as they are, and so does a step with no config.
        if (step == 0)
            return;

        onlinerewardsConfig rewardconfig = onlinerewardsConfigManager.Instance().GetRewardConfig(step);
        if (rewardconfig != null)
        {
            var localItemNum = 0;
            if (rewardconfig.itemId1 > 0)
            {
                iconinfo1.SetActive(true);
                ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)rewardconfig.itemId1);
                UIVisitor data = iconinfo1.GetComponent<UIVisitor>();
                if (data != null)
                {
                    // sprites[0] and sprites[1] go to FormatEquipView in icon and quality-frame
                    // order; labels[0] takes the reward count and labels[1] the item name.
                    GUIHelper.FormatEquipView(data.sprites[0], item, data.sprites[1], true);
                    data.labels[0].text = rewardconfig.itemNums1.ToString();
                    data.labels[1].text = GUIHelper.GetItemName(item);
                }
                // localItemNum counts filled slots and drives the layout below.
                localItemNum++;
            }
            else
                iconinfo1.SetActive(false);

            if (rewardconfig.itemId2 > 0)
            {
                iconinfo2.SetActive(true);
                ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)rewardconfig.itemId2);
                UIVisitor data = iconinfo2.GetComponent<UIVisitor>();
                if (data != null)
                {
                    data.labels[0].text = rewardconfig.itemNums2.ToString();
                    data.labels[1].text = GUIHelper.GetItemName(item);
                    GUIHelper.FormatEquipView(data.sprites[0], item, data.sprites[1], true);
                }
                localItemNum++;
            }
            else
                iconinfo2.SetActive(false);

            if (rewardconfig.itemId3 > 0)
            {
                iconinfo3.SetActive(true);
                ItemConfig item = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)rewardconfig.itemId3);
                UIVisitor data = iconinfo3.GetComponent<UIVisitor>();
                if (data != null)
                {
                    data.labels[0].text = rewardconfig.itemNums3.ToString();
                    data.labels[1].text = GUIHelper.GetItemName(item);
                    GUIHelper.FormatEquipView(data.sprites[0], item, data.sprites[1], true);
                }
                localItemNum++;
            }
            else
                iconinfo3.SetActive(false);

            if (localItemNum > 0)
            {
                // The layout goes by count, not by which slots are filled. Two items put iconinfo1
                // at x -60 and iconinfo2 at x 60, and three use -106, 0 and 106. With only the
                // second slot filled the count is 1, so only iconinfo1, which is hidden, is
                // centred. Each case keeps y and sets z to 0.
                switch (localItemNum)
                {
                    case 1:
                        iconinfo1.transform.localPosition = new Vector3(0, iconinfo1.transform.localPosition.y, 0);
                        break;
                    case 2:
                        iconinfo1.transform.localPosition = new Vector3(-60, iconinfo1.transform.localPosition.y, 0);
                        iconinfo2.transform.localPosition = new Vector3(60, iconinfo2.transform.localPosition.y, 0);
                        break;
                    case 3:
                        iconinfo1.transform.localPosition = new Vector3(-106, iconinfo1.transform.localPosition.y, 0);
                        iconinfo2.transform.localPosition = new Vector3(0, iconinfo2.transform.localPosition.y, 0);
                        iconinfo3.transform.localPosition = new Vector3(106, iconinfo3.transform.localPosition.y, 0);
                        break;
                }
            }
        }
    }
}
