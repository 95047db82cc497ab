/*
 * Shows one signet's stars and attached property bonus on its slot, reading the player's current
 * artifact for that signet type.
 */
using System.Collections.Generic;
using UnityEngine;

public class SignetInfo : MonoBehaviour
{
    public UILabel properlabel;
    public UIGrid SignetSlotGrid;
    public GameObject SignetLevelStar;
    /// <summary>
    /// Stars created by the last setSignetInfo call, destroyed on the next call.
    /// </summary>
    private List<GameObject> Starlist=new List<GameObject>();
    /// <summary>
    /// SignetType is one-based, so type 1 reads signetList[0]; its config is looked up by type and
    /// star level.
    /// </summary>
    public void setSignetInfo(int SignetType)
    {
        ArtifactSignetStruct ss = MyPlayerInfo.Instance().m_CurArtifact.signetList[SignetType - 1];
        ArtifactSignetConfig sc = ArtifactSystemConfigManager.Instance().getSignetCfgformtype(SignetType, ss.signetStarLv);
        if (Starlist.Count > 0)
        {
            for (int i = 0; i < Starlist.Count; i++)
            {
                NGUITools.Destroy(Starlist[i]);
            }
            Starlist.Clear();
        }
        for (int i = 0; i < ss.signetStarLv; i++)
        {
            GameObject newStarLv = NGUITools.AddChild(this.SignetSlotGrid.gameObject, this.SignetLevelStar);
            newStarLv.SetActive(true);
            this.Starlist.Add(newStarLv);
        }
        Vector3 vec = SignetSlotGrid.transform.localPosition;
        // Shifts the grid left by half its width for a 20-unit step, keeping the row centered; 3
        // stars give x = -20.
        vec.x = (Starlist.Count - 1) * 0.5f * -20;
        SignetSlotGrid.transform.localPosition = vec;
        SignetSlotGrid.repositionNow = true;
        uint basePropType = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)sc.attachPropID);
        PropertyDescConfig curpdc = PropertyDescConfigManager.Instance().GetCofig((int)basePropType);
        if (curpdc != null)
        {
            float bpvshow = PropertyForShow.scaleProperty(sc.attachPropValue, E_PropertyScaleType.ARTIFACT, basePropType);
            // The scaled value is shown as a percentage, so 0.05 becomes +5%.
            properlabel.text = string.Format("{0} +{1}%", curpdc.Chinese, (bpvshow * 100).ToString());
        }
        else
        {
            properlabel.text = string.Empty;
        }
    }
}
