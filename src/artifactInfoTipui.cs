using UnityEngine;


/// <summary>
/// Fills and places a tooltip for one artifact, using the player's current artifact rank to scale
/// its stats. Show writes four labels of the tooltip's UIVisitor: the name, the base properties,
/// the attached property as a percentage, and the unlock requirements. It then moves the tooltip to
/// a preset anchor; close only hides it.
/// </summary>
public class artifactInfoTipui : MonoBehaviour {

	public Transform m_tip1;
	public Transform m_tip2;
	public Transform[] tipPoint;
	public void Show(int artifactid)
	{
		// The rank of the current artifact drives the stat scaling for whichever artifact id is
		// shown.
		RoleArtifactStruct tmpInfo = MyPlayerInfo.Instance().m_CurArtifact;
		
		ArtifactConfig tmpcfg = ArtifactSystemConfigManager.Instance().getArtifactcfg((uint)artifactid);
		
		// For an unknown id nothing is changed, and the tooltip keeps its previous state.
		if (tmpcfg != null)
		{
			ArtifactRankUpConfig tmpartifactFactorcfg = ArtifactSystemConfigManager.Instance().getRankUpcfg(tmpInfo.artifactRank);
			GUIHelper.ShowActive(m_tip2, true);
			UIVisitor tmpv = m_tip2.GetComponent<UIVisitor>();
			tmpv.labels[0].text = string.Format("[0098f9]{0}",tmpcfg.artifactName);
			
			
			
			// Each base property with a type above 0 adds one "name +value" line under the heading
			// text.
			string tmpContent = GUIHelper.ParseStringTable(1050225);
			
			if (tmpcfg.basePropType1 > 0) {
				// The config's property type is converted to a client type before its description
				// and display scaling are looked up.
				uint realtype1 = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)tmpcfg.basePropType1);
				PropertyDescConfig desc1 = PropertyDescConfigManager.Instance().GetCofig((int)realtype1);
				if (desc1 != null)
				{
					// The base value is combined with the two rank factors and the rank before
					// display scaling.
					int value1 = ArtifactSystemManager.Instance().Arifactshuxing(tmpcfg.basePropValue1,tmpartifactFactorcfg.factor1,tmpartifactFactorcfg.factor2,tmpInfo.artifactRank);
					float realvalue1 = PropertyForShow.scaleProperty(value1, E_PropertyScaleType.ARTIFACT, (uint)realtype1,0u, 0u);
					tmpContent += (string.Format("{0} +{1}\n", desc1.Chinese, realvalue1));
				}
			}
			// Here the value is computed before the description lookup, but a missing description
			// still skips the line.
			if (tmpcfg.basePropType2 > 0)
			{
				int value2 = ArtifactSystemManager.Instance().Arifactshuxing(tmpcfg.basePropValue2,tmpartifactFactorcfg.factor1,tmpartifactFactorcfg.factor2,tmpInfo.artifactRank);
				uint realtype2 = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)tmpcfg.basePropType2);
				PropertyDescConfig desc2 = PropertyDescConfigManager.Instance().GetCofig((int)realtype2);
				if (desc2 != null)
				{
					float realvalue2 = PropertyForShow.scaleProperty(value2, E_PropertyScaleType.ARTIFACT, (uint)realtype2,0u, 0u);
					tmpContent += (string.Format("{0} +{1}\n", desc2.Chinese, realvalue2));
				}
			}
			if (tmpcfg.basePropType3 > 0)
			{
				int value3 = ArtifactSystemManager.Instance().Arifactshuxing(tmpcfg.basePropValue3,tmpartifactFactorcfg.factor1,tmpartifactFactorcfg.factor2,tmpInfo.artifactRank);
				uint realtype3 = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)tmpcfg.basePropType3);
				PropertyDescConfig desc3 = PropertyDescConfigManager.Instance().GetCofig((int)realtype3);
				if (desc3 != null)
				{
					float realvalue3 = PropertyForShow.scaleProperty(value3, E_PropertyScaleType.ARTIFACT, (uint)realtype3,0u, 0u);
					tmpContent += (string.Format("{0} +{1}\n", desc3.Chinese, realvalue3));
				}
			}
			tmpv.labels[1].text = tmpContent;
			tmpContent = GUIHelper.ParseStringTable(1050226);
			if (tmpcfg.attachType > 0)
			{
				
				uint realtype = PropertyScaleConfigManager.Instance().PropertyTypeSToC(E_PropertyScaleType.ARTIFACT, (uint)tmpcfg.attachType);
				PropertyDescConfig desc = PropertyDescConfigManager.Instance().GetCofig((int)realtype);
				if (desc != null)
				{
					int value = tmpcfg.attachValue;
					float realvalue = PropertyForShow.scaleProperty(value, E_PropertyScaleType.ARTIFACT, (uint)realtype,0u, 0u);
					// The scaled value is multiplied by 100 and shown with two decimals; for
					// example, 0.125 becomes "12.50".
					tmpContent += (string.Format(GUIHelper.ParseStringTable(1050227),(realvalue*100f).ToString("0.00"), desc.Chinese));
				}
				
			}
			tmpv.labels[2].text = tmpContent;
			
			// The format takes three arguments: rank, star and element limits, in that order.
			tmpContent = string.Format(GUIHelper.ParseStringTable(1050228), tmpcfg.limitRankLv, tmpcfg.limitStarLv,tmpcfg.limitElementLv);
			tmpv.labels[3].text = tmpContent;
			
			// An id equal to the anchor count uses anchor 1; for example, with 4 anchors, id 4
			// goes to tipPoint[1] and id 2 goes to tipPoint[2].
			if (artifactid == tipPoint.Length) {
				m_tip2.localPosition = tipPoint[1].localPosition;
			}
			else {
				m_tip2.localPosition = tipPoint[artifactid].localPosition;
			}
			
		}
	}
	public void close()
	{
		// Only m_tip2 is hidden; m_tip1 is not touched by this class.
		GUIHelper.ShowActive(m_tip2, false);
	}
}
