/*
 * Only holds two wall object references and has no behaviour.
 */
using UnityEngine;

public class BasketController : MonoBehaviour
{
    public GameObject wallL;

    public GameObject wallR;
}
