/*
 * Orders Transforms by name ascending; a null or non-Transform argument throws when its name is
 * read.
 */
using UnityEngine;
using System.Collections;
using System;

// <summary>
// 名前の昇順でソートするComparer
// </summary>
public class GameObjectNameComparer: IComparer{

    int IComparer.Compare(object a, object b)
    {
        return (a as Transform).name.CompareTo( (b as Transform).name);
    }
} 
