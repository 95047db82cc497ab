/*
 * Holds one question text with its O and X options.
 */
using UnityEngine;

public class Question
{
    public string question;
    public string optionO;
    public string optionX;
}
