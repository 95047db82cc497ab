/*
 * Loads equipment flow-light settings from the equipFlowLight_mobile table into a list on the
 * first Instance() call, one FlowLightConfig per row. Each row gives color and parameter vectors,
 * a texture name, a light factor and up to eight effect/bone pairs. Lookups scan the list
 * linearly, by suit name and level or by ID, and return the first match or null. _ParseVec4Field
 * is public and static, so other callers can use it to parse four-number cells as well.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class FlowLightConfig
{
	public int		ID;
    public string	SuitName;
    public int		Level;
    public Vector4	FlowColor;
	public Vector4	BaseColor;
	public Vector4	RimColor;
	public Vector4	Param;
    public string   FlowTexture;    //流光贴图
 	public float	LightFactor;

    /// <summary>
    /// Each slot's VFX and Bone are filled separately from paired columns. A slot whose columns are
    /// empty keeps its default value.
    /// </summary>
    public stFlowLightVFX   VFXHead;
    public stFlowLightVFX   VFXBody;
    public stFlowLightVFX   VFXLHand;
    public stFlowLightVFX   VFXRHand;
    public stFlowLightVFX   VFXLShoe;
    public stFlowLightVFX   VFXRShoe;
    public stFlowLightVFX   VFXWeapon1;
    public stFlowLightVFX   VFXWeapon2;
}


public class FlowLightConfigManager
{
    const string CONFIG_NAME = "equipFlowLight_mobile";

    private List<FlowLightConfig> m_Configs;
	#region Instance
    private FlowLightConfigManager() 
    {
        m_Configs = new List<FlowLightConfig>();
    }

    static FlowLightConfigManager ms_Instance = null;
    public static FlowLightConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new FlowLightConfigManager();

            ms_Instance.InitFlowLightCfg();
        }

        return ms_Instance;
    }
    #endregion

    public FlowLightConfig GetFlowLightCfg(string strSuitName,int iLevel )
    {
		for(int i=0;i<m_Configs.Count;++i)
		{
			if( m_Configs[i].Level==iLevel && m_Configs[i].SuitName==strSuitName)
			{
                return m_Configs[i];
			}
		}

        return null;
    }

    public FlowLightConfig GetFlowLightCfg(int iID )
	{
		for(int i=0;i<m_Configs.Count;++i)
        {
            if (m_Configs[i].ID == iID)
            {
                return m_Configs[i];
            }
        }
        return null;
    }

	private void InitFlowLightCfg()
    {
        m_Configs.Clear();

        SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CONFIG_NAME, true);
        foreach (SingleContent sc in contents)
        {
            FlowLightConfig config = AnalyzeConfig(sc);
            m_Configs.Add( config );
        }
    }


    /// <summary>
    /// Splits the cell with CSVHelper.ConvertToArrayData and parses the first four parts with the
    /// invariant culture, so a dot is the decimal separator whatever the device locale. The cell
    /// needs at least four parts. Only a FormatException is caught; it is logged, and the
    /// components parsed so far are kept with the rest left at 0.
    /// </summary>
    public static Vector4 _ParseVec4Field(SingleContent sc, string strHead )
    {
        string str = sc[strHead];
        string[] arrString = CSVHelper.ConvertToArrayData(str);
		Vector4 val = new Vector4();
        try
        {
			for( int i=0; i<4; ++i)
			{
				val[i] = float.Parse(arrString[i], System.Globalization.CultureInfo.InvariantCulture);
				
				// No parsed component stays exactly zero. For example, parts 255, 0, 0, 255 become
				// 255, 0.01, 0.01, 255.
				if( val[i] == 0.0f )
				{
					val[i] = 0.01f;
				}
			}
            
        }
        catch (FormatException)
        {
            Logger.LogError("Failed to parse vec4:"+str);
        }

        return (val);


    }

    private FlowLightConfig AnalyzeConfig(SingleContent sc)
    {
        FlowLightConfig config = new FlowLightConfig();

        if (!string.IsNullOrEmpty(sc["ID"]))
        {
            config.ID = int.Parse(sc["ID"]);
        }

        if (!String.IsNullOrEmpty(sc["SuitName"]))
        {
            config.SuitName = sc["SuitName"];
        }

        if (!String.IsNullOrEmpty(sc["Level"]))
        {
            config.Level = int.Parse(sc["Level"]);
        }

        // Color cells are in 0 to 255 units and are scaled here to 0 to 1. For example, 255
        // becomes 1.0, and the 0.01 substituted for zero becomes about 0.00004. Param is not
        // scaled.
        float fColorInv = 1.0f / 255.0f;
        if( !String.IsNullOrEmpty(sc["FlowColor"]))
        {
			config.FlowColor = FlowLightConfigManager._ParseVec4Field(sc,"FlowColor");
			
			config.FlowColor *= fColorInv;
        }
        if( !String.IsNullOrEmpty(sc["BaseColor"]))
        {
           	config.BaseColor = FlowLightConfigManager._ParseVec4Field(sc,"BaseColor");

			config.BaseColor *= fColorInv;
        }
		if( !String.IsNullOrEmpty(sc["RimColor"]))
        {
            config.RimColor = FlowLightConfigManager._ParseVec4Field(sc,"RimColor");
			
			config.RimColor *= fColorInv;
        }
		// The Param vector is read from the lower-case header param.
		if( !String.IsNullOrEmpty(sc["param"]))
        {
			config.Param = FlowLightConfigManager._ParseVec4Field(sc, "param");
        }

        // LightFactor is the only field here with a non-zero default: an empty cell gives 0.5.
        if( !string.IsNullOrEmpty(sc["LightFactor"]))
        {
            config.LightFactor = float.Parse(sc["LightFactor"], System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            config.LightFactor = 0.5f;
        }

        if( !String.IsNullOrEmpty(sc["Texture"]))
        {
            config.FlowTexture = sc["Texture"];
        }
        
        if( !String.IsNullOrEmpty(sc["VFXHead"]))
        {
            config.VFXHead.VFX = sc["VFXHead"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneHead"]))
        {
            config.VFXHead.Bone = sc["VFXBoneHead"];
        }
        
        
        
        if( !String.IsNullOrEmpty(sc["VFXBody"]))
        {
            config.VFXBody.VFX = sc["VFXBody"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneBody"]))
        {
            config.VFXBody.Bone = sc["VFXBoneBody"];
        }
        
        if( !String.IsNullOrEmpty(sc["VFXLeftHand"]))
        {
            config.VFXLHand.VFX = sc["VFXLeftHand"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneLeftHand"]))
        {
            config.VFXLHand.Bone = sc["VFXBoneLeftHand"];
        }
        
        if( !String.IsNullOrEmpty(sc["VFXRightHand"]))
        {
            config.VFXRHand.VFX = sc["VFXRightHand"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneRightHand"]))
        {
            config.VFXRHand.Bone = sc["VFXBoneRightHand"];
        }

        if( !String.IsNullOrEmpty(sc["VFXLeftShoe"]))
        {
            config.VFXLShoe.VFX = sc["VFXLeftShoe"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneLeftShoe"]))
        {
            config.VFXLShoe.Bone = sc["VFXBoneLeftShoe"];
        }
        
        if( !String.IsNullOrEmpty(sc["VFXRightShoe"]))
        {
            config.VFXRShoe.VFX = sc["VFXRightShoe"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneRightShoe"]))
        {
            config.VFXRShoe.Bone = sc["VFXBoneRightShoe"];
        }
        
        if( !String.IsNullOrEmpty(sc["VFXWeapon1"]))
        {
            config.VFXWeapon1.VFX = sc["VFXWeapon1"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneWeapon1"]))
        {
            config.VFXWeapon1.Bone = sc["VFXBoneWeapon1"];
        }

        if( !String.IsNullOrEmpty(sc["VFXWeapon2"]))
        {
            config.VFXWeapon2.VFX = sc["VFXWeapon2"];
        }
        if( !String.IsNullOrEmpty(sc["VFXBoneWeapon2"]))
        {
            config.VFXWeapon2.Bone = sc["VFXBoneWeapon2"];
        }

        return config;
    }
}
