// Starts at 1 (FightEvaluationConfig reads i + 1).
public enum E_FIGHTEVALUATION_TYPE
{
    GUARDIAN = 1,
    WING = 2,
    PET = 3,
    GEM = 4,
    REFINED = 5,
}
