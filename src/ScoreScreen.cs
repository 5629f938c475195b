/*
 * Orders four static scores from highest to lowest and shows them in four Text labels when the
 * scene starts. The static fields score1 to score4 must be set before this object's Start runs,
 * because Start reads them only once. Sorting uses a fixed network of five comparisons.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreScreen : MonoBehaviour
{

    public static Player[] players;
    public static int score1;
    public static int score2;
    public static int score3;
    public static int score4;

    public int[] scores;
    public int high1;
    public int high2;
    public int low1;
    public int low2;
    public int lowest;
    public int middle1;
    public int middle2;
    public int highest;
    public Text[] texts;

    // Use this for initialization
    void Start()
    {
        // Each pair is split into its winner and loser. On a tie the else branch runs, which gives
        // the same values either way.
        if (score1 > score2)
        {
            high1 = score1;
            low1 = score2;
        }
        else
        {
            high1 = score2;
            low1 = score1;
        }

        if (score3 > score4)
        {
            high2 = score3;
            low2 = score4;
        }
        else
        {
            high2 = score4;
            low2 = score3;
        }

        // The larger of the two pair winners is the overall highest, and the other winner is one
        // of the middle pair.
        if (high1 > high2)
        {
            highest = high1;
            middle2 = high2;
        }
        else
        {
            highest = high2;
            middle2 = high1;
        }

        // The smaller of the two losers is the overall lowest. Example: scores 5, 9, 3, 7 give
        // high1=9, low1=5, high2=7, low2=3, so highest=9 and lowest=3.
        if (low1 < low2)
        {
            lowest = low1;
            middle1 = low2;
        }
        else
        {
            lowest = low2;
            middle1 = low1;
        }

        // One more comparison orders the two middle values. In the example middle1=5 and
        // middle2=7, so scores becomes {3, 5, 7, 9}.
        if (middle1 < middle2)
        {
            scores = new int[] { lowest, middle1, middle2, highest };
        }
        else
        {
            scores = new int[] { lowest, middle2, middle1, highest };
        }

        // texts needs at least four entries. texts[0] shows the highest score.
        texts[0].text = scores[3].ToString();
        texts[1].text = scores[2].ToString();
        texts[2].text = scores[1].ToString();
        texts[3].text = scores[0].ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
