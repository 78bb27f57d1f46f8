/*
 * Lists the languages, with languageKey as value zero.
 */
using UnityEngine;

public enum Language
{
    languageKey = 0,
	chinese,
	english,
    Japanese,
}
