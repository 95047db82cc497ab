/*
 * Loads one avatar part lazily from its bundle: the instantiated prefab with its
 * SkinnedMeshRenderer, and the bone-name list stored in a StringHolder asset. Both lookups pass
 * the explicit bundle url, so AssetBundleHelper uses it as given and matches only the asset name.
 * The two ScriptableObject types hold serialized data that the bundles carry.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterElement
{
	protected string m_BodyPartPrefab;
	protected string m_BoneNamePrefab;
	protected string m_BundleURL;
	protected string m_BodyPart; // body part c1001_01_head
	protected GameObject m_GameObject;
	protected StringHolder m_StringHolder;
	
	public CharacterElement(string strBodyPart,string strBundleURL)
	{	
		// A part such as "c1001_01_head" expects assets "c1001_01_head.prefab" and
		// "c1001_01_head-bonenames" in the same bundle.
		m_BodyPartPrefab=strBodyPart+".prefab";
		m_BoneNamePrefab=strBodyPart+"-bonenames";
		m_BundleURL=strBundleURL;
	}
	
	public SkinnedMeshRenderer GetSkinnedMeshRenderer()
	{
		// Loads and instantiates the prefab on first call, caching the instance; if the asset is
		// not cached yet, null is returned and the next call tries again.
		if(m_GameObject==null){
			//Load itself
			Object obj = AssetBundleHelper.getAsset(m_BodyPartPrefab,E_LOADASSET_TYPE.AVATAR,m_BundleURL );
			if(obj!=null)
			{
				m_GameObject = Object.Instantiate(obj ) as GameObject;
			}
		}
		
		if(m_GameObject!=null){
			return m_GameObject.renderer as SkinnedMeshRenderer;
		}
		return null;
	}
	
	public string[] GetBoneNames()
	{
		// The bone-name asset must be available by the time this runs, since content is read
		// without a null check.
		if(m_StringHolder==null){
			m_StringHolder = AssetBundleHelper.getAsset(m_BoneNamePrefab,E_LOADASSET_TYPE.AVATAR,m_BundleURL ) as StringHolder;
		}
		
		return m_StringHolder.content;
	}
}

public class CharacterElementHolder:ScriptableObject{
	//element index+ element list
	public List<CharacterElement> content;
}

public class StringHolder : ScriptableObject
{
    [SerializeField]
    public string[] content;
}
