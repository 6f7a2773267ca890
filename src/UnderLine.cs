/*
 * Adds a sibling copy of this Text whose characters are all underscores, as an underline.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UnderLine : MonoBehaviour
{
	void Start()
	{
		RectTransform r = transform as RectTransform;
		Transform copy = Instantiate(r, r.position, r.rotation);
		foreach (var item in copy.GetComponents<MonoBehaviour>())
		{
			// Only the Text stays on the copy; every other script, this one included, is
			// destroyed.
			if (item is Text) continue;
			Destroy(item);
		}
		copy.SetParent(r.parent);
		copy.localScale = r.localScale;
		Text t = copy.GetComponent<Text>();
		t.rectTransform.sizeDelta = r.sizeDelta;
		// The pattern "." skips newlines, so line breaks survive.
		t.text = new System.Text.RegularExpressions.Regex(".").Replace(t.text, "_");
	}
}
