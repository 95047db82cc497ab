/*
 * Builds one skinned character from named avatar parts. GenerateCharacter turns each part into a
 * CharacterElement and collects the distinct bundles it needs, plus the role's character base. It
 * then asks AssetBundleHelper to extract them, and _AssetsExtracted runs when that completes. That
 * step instantiates the base prefab once and reuses it across calls. It then takes each part's
 * meshes, materials and bones, merges them into the base's single SkinnedMeshRenderer, destroys
 * the part objects and reports the root through the callback.
 */
using UnityEngine;
using System.Collections.Generic;

// Generate character
public class AvatarGenerator
{
	/// <summary>
	/// Role prefix used to name the base prefab and bundle, for example "w" gives
	/// "w_characterbase".
	/// </summary>
	private string 						m_strRole = "w";
	private string						m_strPlatform;
	private string						m_strAvatarRoot;
	
	private Object[] 					m_PrefabParts = new Object[5]; //5 body,clothes,hair,eye,eyebrow
	private Dictionary<string,CharacterElement>		m_CharacterElements=new Dictionary<string,CharacterElement>();
	private GameObject					m_CharacterRoot;
	
	private uint 						m_uiID;
	private string[]					m_arrAvatarParts;
	private AvatarGeneratedDelegate 	m_GeneratedCallback;
	
	private string[]				    m_arrBundles;
	
	/// <summary>
	/// Counts extraction retries when the base prefab cannot be loaded, across all calls on this
	/// instance.
	/// </summary>
	private int							m_iRetryCount = 0;
	
	public AvatarGenerator(string strRole)
	{
		m_strRole = strRole;
	}
	
	public void GenerateCharacter(uint uiID,string[] arrAvatarParts,AvatarGeneratedDelegate callback)
	{		
		m_uiID=uiID;
		m_GeneratedCallback = callback;
		
		// Paths are generated before the null check, so m_strAvatarRoot is set even when
		// generation stops early.
		_GenPathes();
		
		if(arrAvatarParts==null){
			Logger.LogError("GenerateCharacter  error(arrAvatarParts == null)");
			return;
		}
		m_arrAvatarParts = arrAvatarParts;
		// Elements are keyed by part name, so a part listed twice produces a single element and is
		// merged once.
		m_CharacterElements.Clear();
		
		string strPart = null;
		for(int i=0;i<m_arrAvatarParts.Length;i++)
		{
			strPart=m_arrAvatarParts[i];
			if(strPart!=null){
				CharacterElement element=new CharacterElement(strPart,_GetBundleNameByAvatarPart(strPart) );
				m_CharacterElements[strPart] = element;
			}
			else{
				Logger.LogError("GenerateCharacter  error(strAvatarPart == null)");
			}
		}
		
		
		// The raw array is passed here, and null parts yield no bundle, which only logs a warning.
		m_arrBundles = _GetAssetBundlesByCharacterElements(arrAvatarParts); 
        AssetBundleHelper.extractLevelAssets(m_arrBundles, _AssetsExtracted);
	}
	
	private void _GenPathes()
	{	
		if(m_strAvatarRoot==null){
			// The macOS editor shares the iPhone bundles, Android uses its own, and every other
			// platform falls back to StandaloneWindows bundles. The root is computed once per
			// generator.
			string strRoot = ((Application.platform == RuntimePlatform.IPhonePlayer 
				|| Application.platform == RuntimePlatform.OSXEditor))?"iPhone":"StandaloneWindows";
			if(Application.platform == RuntimePlatform.Android){
				strRoot = "Android";
			}
			
			m_strAvatarRoot = "Assetbundles/" + strRoot + "/Avatar/";
		}
	}
	
	private void _AssetsExtracted(object param)
	{
		float timeStart = Time.realtimeSinceStartup;
		
		List<CombineInstance> combineInstances 	  	= new List<CombineInstance>();
		List<Material> combinedMaterials 		  		= new List<Material>();
		List<Transform> bones = new List<Transform>();
		Transform[] allChildren = null;
		if (m_CharacterRoot == null)
		{
			GameObject prefab = AssetBundleHelper.getAsset(m_strRole + "_characterbase.prefab",E_LOADASSET_TYPE.AVATAR ) as GameObject;
			if(prefab==null)
			{
				// Retries extraction up to five times, in the Windows editor only. The sixth
				// failure shows message 1007105, and its OK restarts the game. On other platforms
				// a missing base ends generation with no callback.
				if(Application.platform == RuntimePlatform.WindowsEditor)
				{
					m_iRetryCount++;
					if(m_iRetryCount<=5)
					{
						AssetBundleHelper.extractLevelAssets(m_arrBundles, _AssetsExtracted);
						return;
					}
					else
					{
						Logger.LogError("AssetBundle Load "+m_strRole+"_characterbase.prefab failed.");
						Helper.showOpMsg(1007105);
						ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = delegate()
						{
							GameDirector.Instance().Restart();
						};
						return;
					}
				}
				return;
			}
			
			m_CharacterRoot = Object.Instantiate(prefab) as GameObject;
			m_CharacterRoot.name = "Avatar Character";
		}
		
		//Bone
		allChildren = m_CharacterRoot.GetComponentsInChildren<Transform>();
		
		// Meshes, materials and bones are appended in the same element order. With submeshes kept
		// separate, submesh n of the combined mesh pairs with material n.
		foreach(CharacterElement obj in m_CharacterElements.Values)
		{
			SkinnedMeshRenderer part = obj.GetSkinnedMeshRenderer();
			if(part==null)
			{
				continue;
			}
			combinedMaterials.AddRange(part.materials);
			
			// One combine entry per submesh keeps each submesh separate in the combined mesh, so
			// material counts line up.
			for (int i = 0; i < part.sharedMesh.subMeshCount; i++)
			{
				CombineInstance combineInstance = new CombineInstance();
				combineInstance.mesh = part.sharedMesh;
				combineInstance.subMeshIndex = i;
				combineInstances.Add(combineInstance);
			}
			
			// Each bone name is matched to the first transform in the base hierarchy with that
			// exact name. Names with no match are skipped, which shortens the bone array.
			foreach (string boneName in obj.GetBoneNames()) {
				
				foreach (Transform curTrans in allChildren) {
					if (curTrans.name != boneName) {
						continue;
					}
					bones.Add(curTrans);
					break;
				}
			}
			
			// The part's own instance is no longer needed once its mesh, materials and bones have
			// been taken.
			Object.Destroy(part.gameObject);
		}
		
		SkinnedMeshRenderer skinnedMeshRenderer = m_CharacterRoot.GetComponent<SkinnedMeshRenderer>();
		skinnedMeshRenderer.sharedMesh = new Mesh();
		// Submeshes are not merged and per-instance matrices are ignored, so vertices keep their
		// source coordinates.
		skinnedMeshRenderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
		skinnedMeshRenderer.bones = bones.ToArray();
		skinnedMeshRenderer.materials = combinedMaterials.ToArray();
		skinnedMeshRenderer.castShadows = false;
		skinnedMeshRenderer.receiveShadows = false;
		skinnedMeshRenderer.useLightProbes = true;
		skinnedMeshRenderer.updateWhenOffscreen = true;
		
		if(Logger.ms_bEnabled){
			Logger.Log("Generating character took: " + (Time.realtimeSinceStartup - timeStart) * 1000 + " ms");
		}
		
		if(m_GeneratedCallback != null){
			m_GeneratedCallback(m_uiID,m_CharacterRoot);
		}
	}
	
	private string _GetBundleNameByAvatarPart(string strAvatarPart)
	{
		if(strAvatarPart==null)
			return null;
		
		// The bundle is named after the text before the first "-". For example, "c1001_01-head"
		// maps to m_strAvatarRoot + "c1001_01.assetbundle". A part with no "-" uses its whole
		// name.
		string[] arrCutted = strAvatarPart.Split('-');
		return m_strAvatarRoot + arrCutted[0]+".assetbundle";
	}
	
	private string[] _GetAssetBundlesByCharacterElements( string[] arrParts)
	{
		List<string> lstBundle=new List<string>();
		string strBundle=null;
        for (int i=0;i<arrParts.Length;i++)
        {
			strBundle = _GetBundleNameByAvatarPart(arrParts[i]);
			if (strBundle == null)
            {
				if(Logger.ms_bEnabled){
					Logger.LogWarning("Failed to Get Asset Bundle by character element:"+arrParts[i]);
				}
            }
            else 
			{
                if (!lstBundle.Contains(strBundle))
                {
                    lstBundle.Add(strBundle);
                }
            }
        }
		
		//add character base
		strBundle = m_strAvatarRoot+m_strRole+"_characterbase.assetbundle";
		if(!lstBundle.Contains(strBundle))
			lstBundle.Add(strBundle);
		
		return lstBundle.ToArray();
    }
	
	public delegate void AvatarGeneratedDelegate(uint uiID,GameObject go);
}
