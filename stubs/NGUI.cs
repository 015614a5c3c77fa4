// Stand-in for the NGUI widgets that GameUI holds, which can't be had here.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
}
