/*
 * Tests two TextMeshPro sample pieces. The phone number validator is fed one character at a time,
 * with the text and caret passed by ref. DropdownSample has its private fields set by reflection
 * and is then driven through OnButtonClick.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The two TextMeshPro example pieces.</summary>
public class LibraryPiecesTests
{
    [Fact]
    public void PhoneNumberValidatorFormatsTypedDigits()
    {
        var validator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = "";
        int pos = 0;
        var carets = new List<int>();
        foreach (char ch in "12a34567890")
        {
            // Validate returns 0 for a character it rejects, here the 'a', so only accepted
            // characters add a caret position; the ten digits give ten entries.
            if (validator.Validate(ref text, ref pos, ch) != 0) carets.Add(pos);
        }

        Assert.Equal("(123) 456-7890", text);
        // The caret jumps over separators added as soon as a group fills. After '3' the text is
        // "(123) " with caret 6, and after '6' it is "(123) 456-" with caret 10.
        Assert.Equal(new[] { 2, 3, 6, 7, 8, 10, 11, 12, 13, 14 }, carets);
        // Once all ten digits are in, any further character is refused.
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'x'));

        // A separator deleted and the digit typed again brings the separator back.
        foreach (var (before, after, caret) in new[] { ("(", "(1", 2), ("(123", "(123) 4", 7), ("(123)", "(123) 4", 7), ("(123) 456", "(123) 456-7", 11) })
        {
            text = before;
            // after[^1] is the digit being typed again, the last character of the expected text.
            validator.Validate(ref text, ref pos, after[^1]);
            Assert.Equal((after, caret), (text, pos));
        }
    }

    [Fact]
    public void DropdownSampleReportsValuesOrAsksForASelection()
    {
        Host.Reset();
        var go = new GameObject("DropdownSample");
        var sample = go.AddComponent<DropdownSample>();
        var label = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        var plain = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        var withPlaceholder = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        void Set(string field, object value) => typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        Set("text", label);
        Set("dropdownWithoutPlaceholder", plain);
        Set("dropdownWithPlaceholder", withPlaceholder);

        // -1 leaves the placeholder dropdown with no option chosen, which is what makes the click
        // report an error instead of values.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", label.text);

        plain.value = 2;
        withPlaceholder.value = 1;
        sample.OnButtonClick();
        // The two dropdown values are joined by " - ", the one without a placeholder first.
        Assert.Equal("Selected values:\n2 - 1", label.text);
    }
}
