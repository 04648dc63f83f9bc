/*
 * An empty subclass that inherits all of its behaviour from AIDocterUnit.
 */
using UnityEngine;
public class AIDoctorHero : AIDocterUnit
{
}
