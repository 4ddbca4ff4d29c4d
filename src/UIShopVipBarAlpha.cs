/*
 * Empty subclass of UnityEngine.UI.Image that adds no behaviour.
 */
using UnityEngine;

internal class UIShopVipBarAlpha : UnityEngine.UI.Image {
}
