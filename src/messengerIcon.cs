/*
 * Asset holding parallel icon and name arrays, both indexed by fromWho.
 */
using UnityEngine;

public class messengerIcon : ScriptableObject {

    public Texture[] icons;
    public string[] names;
}
