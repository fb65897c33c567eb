/*
 * Plays a flipbook from a material sheet of row by col cells. StartAnimation scales the texture to
 * one cell and starts a coroutine that steps through cellSequence, setting the offset and waiting
 * refreshRate seconds per cell. It loops forever, and an empty sequence ends it at once.
 */
using UnityEngine;
using System.Collections;

public class CrowdAnim : MonoBehaviour
{
    private int[] cellSequence;
    private Material mat;
    private int index;

    // UV parameters
    public int row = 1;
    public int col = 1;

    public float refreshRate = 1.0f;


    Vector2 uvOffSet = Vector2.zero;

    public void StartAnimation(int pRow, int pCol, int[] pCellSequence, float pRefreshRate, Material pMat)
    {
        row = pRow;
        col = pCol;
        cellSequence = pCellSequence;
        refreshRate = pRefreshRate;
        mat = pMat;

        // Calulate the UV scale
        mat.mainTextureScale = new Vector2(1f / col, 1f / row);

        StartCoroutine(Animate());
    }

    IEnumerator Animate()  // animation: fake flipbook
    {
        while (cellSequence.Length > 0)
        {
            // Cells are numbered along rows: with col 4 and row 2, cell 6 gives x 2/4 = 0.5 and y
            // (6 / 4) / 2 = 0.5.
            uvOffSet.x = 1f / col * (cellSequence[this.index] % col);
            uvOffSet.y = 1f / row * (cellSequence[this.index] / col);

            mat.mainTextureOffset = uvOffSet;

            this.index++;
            if (this.index == cellSequence.Length)
            {
                this.index = 0;
            }

            yield return new WaitForSeconds(this.refreshRate);
        }
    }
}
