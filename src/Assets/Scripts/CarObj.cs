/*
 * Car object component whose inherited Awake attaches a CarObjPresenter.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CarObj : ObjMono<CarObjPresenter>
{
}
