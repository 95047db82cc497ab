using UnityEngine;

/// <summary>A skill cell of the pet screen: icon, name and level.</summary>
public class PetSkillElement : MonoBehaviour
{
    public UISprite m_icon;
    public UILabel m_name;
    public UILabel m_level;
}
