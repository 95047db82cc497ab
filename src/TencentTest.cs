/*
 * On Start, builds a list of two hashtables, each holding an openid and a type of 0. It wraps the
 * list under one key, encodes it with React.JsonSerializer and writes the JSON to the error log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using React;

public class TencentTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        List<Hashtable> l = new List<Hashtable>();

        Hashtable h1 = new Hashtable();
        h1.Add("openid", "0123456789ABCDEF0123456789ABCDE9");
        h1.Add("type", 0);

        Hashtable h2 = new Hashtable();
        h2.Add("openid", "0123456789ABCDEF0123456789ABCDE8");
        h2.Add("type", 0);

        l.Add(h1);
        l.Add(h2);

        Hashtable h3 = new Hashtable();
        h3.Add("操你妈", l);

        string k = React.JsonSerializer.Encode(h3);

        Debug.LogError(k);
    }

    public class dfdsfdsf
    {
        public string token;
        public int type;
    }
}
