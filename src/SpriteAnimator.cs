/*
 * Cycles a SpriteRenderer through the sprites array at framesPerSecond from a timer advanced in
 * FixedUpdate. Each change of shown index is counted so playback stops after totalCycles passes,
 * then the counters reset and enableAnimation is cleared.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour
{
    public Sprite[] sprites;

    public bool enableAnimation = false;
    public int framesPerSecond = 6;
    /// <summary>
    /// Negative loops forever and zero never plays.
    /// </summary>
    public int totalCycles = -1;

    private SpriteRenderer m_spriteRenderer;

    private float m_time = 0f;

    private int m_totalPastFrames = 0;
    private int m_remainingCycles;
    private int m_previousFrameIndex = 0;

    private void Start()
    {
        m_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    private void FixedUpdate()
    {
        if (enableAnimation && framesPerSecond > 0 && totalCycles != 0)
        {
            if (totalCycles > 0)
            {
                // Example with 4 sprites and totalCycles 2: after seven index changes (0..3,
                // 0..3), (7+1)/4 = 2 leaves 0 remaining, so the next step stops.
                m_remainingCycles = totalCycles - (m_totalPastFrames + 1) / sprites.Length;
            }
            else
            {
                m_remainingCycles = 1;
            }

            if (m_remainingCycles > 0)
            {
                float theoreticalIndex = m_time * framesPerSecond;

                int spriteIndex = (int)theoreticalIndex % sprites.Length;
                if (spriteIndex != m_previousFrameIndex)
                {
                    m_totalPastFrames++;
                }
                m_previousFrameIndex = spriteIndex;


                m_spriteRenderer.sprite = sprites[spriteIndex];

                m_time += Time.deltaTime;

                // Uses integer division and pulls the timer back by about 100 cycles' length so it
                // stays bounded.
                if (m_time > 100 * sprites.Length / framesPerSecond)
                {
                    m_time -= 100 * sprites.Length / framesPerSecond;
                }
            }
            else
            {
                m_time = 0f;
                m_previousFrameIndex = 0;
                m_totalPastFrames = 0;
                enableAnimation = false;
            }
        }
    }
}
