/*
 * Component whose only method, GetCha, is empty and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MaterialGetChaUI : MonoBehaviour
{



    public void GetCha()
    {
        
    }
}
