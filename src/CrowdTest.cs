/*
 * Animates a sprite's material as a flip-book over a texture sheet of row by col cells. Start
 * picks one cell sequence at random from the inspector list and starts a coroutine. Every
 * refreshRate seconds the coroutine moves the texture offset to the next cell, and after the last
 * cell it wraps to the first.
 */
using UnityEngine;
using System.Collections;

public class CrowdTest : MonoBehaviour
{
    [System.Serializable]
    public struct AnimationVariation
    {
        public int[] cellSequence;
    }

    public AnimationVariation[] animationVariationList;

    public int row = 1;
    public int col = 1;

    public float refreshRate = 1;

    private int[] cellSequence;
    private Vector2 uvOffSet = Vector2.zero;
    private SpriteRenderer renderer;
    private int index;

    private void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        // Scaling the texture to one cell per axis means the offset alone decides which cell is
        // visible.
        renderer.material.mainTextureScale = new Vector2(1f / col, 1f / row);

        if (animationVariationList.Length > 0)
        {
            cellSequence = animationVariationList[Random.Range(0, animationVariationList.Length)].cellSequence;

            StartCoroutine(Animate());
        }
    }


    private IEnumerator Animate()
    {
        while (cellSequence.Length > 0)
        {
            // Cells are numbered row by row, with col cells per row, and offsets are measured from
            // the texture's bottom-left. With col 4 and row 2, cell 5 gives x (5 % 4) / 4 = 0.25
            // and y (5 / 4) / 2 = 0.5.
            uvOffSet.x = (float)(cellSequence[index] % col) / col;
            uvOffSet.y = (float)(cellSequence[index] / col) / row;

            renderer.material.mainTextureOffset = uvOffSet;

            index++;

            if (index == cellSequence.Length)
                index = 0;

            yield return new WaitForSeconds(refreshRate);
        }
    }
}
