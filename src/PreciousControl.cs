/*
 * MonoBehaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;
using LitJson;

public class PreciousControl : MonoBehaviour
{
   
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
