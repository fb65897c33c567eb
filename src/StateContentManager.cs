/*
 * Fills the debug states panel. Device memory and processor details are written once at start,
 * while an FPS readout refreshes on a timer while the panel is enabled. The heap and memory-size
 * fields are hidden at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateContentManager : MonoBehaviour
{
    [SerializeField]
    private Text _FpsText;
    [SerializeField]
    private Text _SystemMemoryText;
    [SerializeField]
    private Text _GraphicsMemoryText;
    [SerializeField]
    private Text _HeapText;
    [SerializeField]
    private Text _UsedHeapText;
    [SerializeField]
    private Text _TotalAlocatedMemorySizeText;
    [SerializeField]
    private Text _TotalReservedMemorySizeText;
    [SerializeField]
    private Text _TotalUnUsedReservedMemorySizeText;

    // Use this for initialization
    void Start ()
    {
        _SystemMemoryText.text = "RAM Memory : " + SystemInfo.systemMemorySize;
        _GraphicsMemoryText.text = "Graphics Memory : " + SystemInfo.graphicsMemorySize;
        _HeapText.text = "Processor type :" + SystemInfo.processorType;
        _HeapText.text = "Processor freq :" + SystemInfo.processorFrequency;
        
        MemoryCalculation();
    }
    private void OnEnable()
    {
        // Runs FPSCalculation at once and then every _FpsRefreshRate seconds, read when the panel
        // is enabled; OnDisable cancels it so a hidden panel stops updating.
        InvokeRepeating("FPSCalculation", 0, _FpsRefreshRate);
    }
    private void OnDisable()
    {
        CancelInvoke("FPSCalculation");
    }

    [SerializeField]
    private float _FpsRefreshRate = 0.2f;

    private void FPSCalculation()
    {
        // Uses only the latest frame's deltaTime, not an average: 0.02 s gives 1 / 0.02 = 50.
        _FpsText.text = "FPS : " + Mathf.FloorToInt(1 / Time.deltaTime).ToString(); ;
    }

    private void MemoryCalculation()
    {
        _HeapText.gameObject.SetActive(false);
        _UsedHeapText.gameObject.SetActive(false);
        _TotalAlocatedMemorySizeText.gameObject.SetActive(false);
        _TotalReservedMemorySizeText.gameObject.SetActive(false);
        _TotalUnUsedReservedMemorySizeText.gameObject.SetActive(false);
    }

}
