/*
 * Runs the test flow for the listed car objects. Failing and PassTrouble set the result flag and
 * both end in Finish. On success, Finish advances the test count and reports progress; on failure,
 * it reports a failure without advancing. NewTest destroys every spawned object, resets the click
 * and counter state, then rebuilds the section UI. Fail is a coroutine that flashes one child
 * sprite of a car, and TurnOffEmpty hides children 0 and 2 of every car while showing child 4.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/**
 * @brief セクションの機能を自前で実装するマネージャのテンプレート
 * 
 * 手続き型の構造で、テストの進行を実装するテストフロー(変形ver)テンプレートで実装する。
 */
public partial class FindCircleManager : SectionManager {

    //車のイメージダウン処理
    private IEnumerator Fail(int carIndex, int partIndex)
    {

        // Child 4 is always shown in dark grey and child partIndex is the part flashed; both are
        // enabled first so the colour changes are visible even if TurnOffEmpty hid that child.
        m_listcar[carIndex].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().enabled = true;
        m_listcar[carIndex].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32 (42, 42, 42, 255);
        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().color = Color.red;


        // The part alternates red and white every 0.15 s (red, white, red, white, red), so the
        // sequence lasts 0.6 s and always leaves the part red.
        yield return new WaitForSeconds(0.15f);
        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().color = Color.white;
        yield return new WaitForSeconds(0.15f);

        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().color = Color.red;
        yield return new WaitForSeconds(0.15f);
        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().color = Color.white;
        yield return new WaitForSeconds(0.15f);

        m_listcar[carIndex].transform.GetChild(partIndex).GetComponent<SpriteRenderer>().color = Color.red;

            
    }

    private void TurnOffEmpty(){
        // Every car must have at least five children, because child 4 is accessed.
        for(int j = 0; j < m_listcar.Count; j++)
        {
            m_listcar[j].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_listcar[j].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            m_listcar[j].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    
    private void PassTrouble()
    {
            m_duringAnimation = true;
            m_currentTestIsCorrect = true;
            Finish();
    }

    //大きさ変更
    private void Failing()
    {

            // Turns the beacon into a thin, tall bar (x scale 0.1, y scale 12) and places it by
            // car count.
            p_beaconMiddle.transform.localScale = new Vector3 (0.1f, 12.0f, 1);
            if(m_listcar.Count == 1)
            {
                p_beaconMiddle.transform.position = new Vector2(-3.44f, 0.0f);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector2(-5.24f, 0.0f);

                // If the first car is at x = 0, the beacon moves to -4.23; if it is at x = -2, the
                // beacon stays at -5.24.
                if(m_listcar[0].transform.position.x > -1.15f)
                {
                    p_beaconMiddle.transform.position = new Vector2(-4.23f, 0.0f);
                }
            }

            
            m_duringAnimation = true;
            m_currentTestIsCorrect = false;
            Finish();


    }

    //フォント変更
    private void InitAllfont()
    {
    }

    //新しいゲームスタート
    protected override void NewTest()
    {
        // Each list is destroyed and cleared, so its count starts from zero before BuildSectionUI
        // fills it again.
        DesstroyList(m_listGraph);
        DesstroyList(m_listOtherGraph);
        DesstroyList(m_listRoundGraph);
        DesstroyList(m_listcar);
        DesstroyList(m_listObjDown);

        Destroy(m_bj);
        Destroy(m_car);
        Destroy(m_graph);

        
        m_duringAnimation = false;

        
        // These per-test counters and flags must be reset before the UI is rebuilt.
        m_click = 0;

  
        m_enter = false;

        m_a = 0;
        m_b = 0;
        m_clicle = 0;


        BuildSectionUI();
        ChangeiOSConfirmButton(false);

       
    }



    //destroy
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++ ){
            Destroy (list[i]);
        }
        // Destroy takes effect later in the frame, so Clear removes the list's references right
        // away.
        list.Clear();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

   

    private void StartAnimation()
    {
        

    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Both operands are cast to float to avoid integer division; for example, 3 of 10
            // gives 0.3 instead of 0.
            float progress = (float)m_currentTest / (float) m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            // On failure, m_currentTest is left unchanged, so the same test number is played
            // again.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    
    private IEnumerator WaitOnFailure()
    {
        // Waits one second before reporting that the test has finished.
        yield return new WaitForSeconds (1f);
        OnTestFinished();
    }
}
