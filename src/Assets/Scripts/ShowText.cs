/*
 * Draws a non-negative integer as a row of digit sprites, one sprite per slot.
 */
using UnityEngine;

public class ShowText : MonoBehaviour {

    public static void SetScore(int _value, GameObject[] _go_numbers, Sprite[] _numbers)
    {
        char[] c = _value.ToString().ToCharArray();
        // Extra digits are cut from the right: 12345 with three slots shows 123.
        if (c.Length > _go_numbers.Length)
        {
            c = _value.ToString().Substring(0, _go_numbers.Length).ToCharArray();
        }

        for (int i = 0; i < c.Length; i++)
        {
            int number = int.Parse(c[i].ToString());
            _go_numbers[i].GetComponent<SpriteRenderer>().sprite = _numbers[number];
        }

        // Slots past the last digit get no sprite.
        for (int i = c.Length; i < _go_numbers.Length; i++)
        {
            _go_numbers[i].GetComponent<SpriteRenderer>().sprite = null; ;
        }

    }
}
