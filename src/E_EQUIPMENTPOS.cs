namespace Games.ActorPolicy
{
    // The skill bar slots a skill can be equipped in (SkillInfo.equipmentIndex).
    public enum E_EQUIPMENTPOS
    {
        skill1 = 0,
        skill2,
        skill3,
        skill4,
        skill5,
    }
}
