using UnityEngine;
using UnityEngine.UI;

// The message; the ArrowAlphaEffect on the same object fades it in and out.
public class TitlePopController : MonoBehaviour
{
    public Text title;
    public Text reward;
}
