// World parameter ids (ParID of WorldPar_mobile) the maya system reads.
public enum eWorldPar
{
    WORLD_PAR_MAYA_NEED_LEVEL = 1000,
}
