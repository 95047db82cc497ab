/*
 * Hides the template at start so it serves only as the source that RoleTitleHintUI clones under
 * Parent for each hint.
 */
using UnityEngine;

public class RoleTitleHintAccessor : UIAccessorBase 
{
    public GameObject Template;
    public GameObject Parent;

    void Start()
    {
        Template.SetActive(false);
    }
}
