/*
 * Fills the input field from an optional text asset at start; Generate writes code made by
 * TableCodeGen from that text into the output.
 */
using UnityEngine;
using UnityEngine.UI;

public class C2TDemo : MonoBehaviour
{
    public TextAsset csv;
    public InputField input;
    public Text output;

    public void Start()
    {
        input.text = string.Empty;
        output.text = string.Empty;

        if (csv != null)
        {
            input.text = csv.text;
        }
    }

    public void Generate()
    {
        // With empty input, Generate returns and keeps the earlier output.
        if (string.IsNullOrEmpty(input.text))
        {
            return;
        }
        var generated = TableCodeGen.Generate(input.text, "SampleTable");
        output.text = generated;
    }
}
