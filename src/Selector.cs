using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Class Description
// Helps In Selecting Different Option
// Example- Playing Team Name, Strick Postions
public class Selector : MonoBehaviour
{
    public int currentCount;
    public Text currentText;
    public List<string> valuesList;
    public Button leftArrowButton;
    public Button rightArrowButton;

    // Use this for initialization
    public void showInitialTeamNames()
    {
        // Assumes currentCount is already a valid index; an empty list throws here.
        currentText.text = valuesList[currentCount];
    }

    public void Next()
    {
        currentCount++;
        // Wraps to the first entry after the last. With an empty list it sets 0 and then throws.
        if (currentCount > (valuesList.Count - 1))
            currentCount = 0;

        currentText.text = valuesList[currentCount];
    }

    public void Previous()
    {
        currentCount--;
        // Wraps to the last entry before the first. Example: with 3 items, index 0 goes to 2.
        if (currentCount < 0)
            currentCount = valuesList.Count - 1;

        currentText.text = valuesList[currentCount];
    }
}
// End.
