/*
 * Holds the UITexture that SceneTextureUI fills with a render texture.
 */
using UnityEngine;

public class SceneTextureAccessor : UIAccessorBase
{
    public UITexture SceneTexture;
	void Start () {
	
	}
	
}
