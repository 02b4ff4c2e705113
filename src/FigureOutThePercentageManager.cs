/*
 * Runs one exercise in which the player completes a table of three survey rows by dragging one of
 * five number buttons into each blank cell. Each row holds an expected head count, an actual head
 * count and their ratio as a rate. Start loads prefabs, then InitGameVariables generates all seven
 * tests at once, and BuildSectionUI lays out the table and buttons for the test at m_currentTest.
 * MouseActions starts a drag on press and Update moves the pressed button with the pointer. On
 * release, Judge either sends the button back or snaps it into a blank and runs MoveText, which
 * animates the worked equation, checks the answer and calls Finish when the test is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FigureOutThePercentageManager : SectionManager
{
    //--------- Define member variables ----------	
    private GameObject m_parent;
    /// <summary>
    /// Table sprite whose children are cells named "row_column", rows and columns both 1 to 4, with
    /// row 1 as the header.
    /// </summary>
    private GameObject m_inputBK;
    /// <summary>
    /// Panel whose children "1" to "5" become the draggable answer buttons.
    /// </summary>
    private GameObject m_buttonBK;
    /// <summary>
    /// Button currently pressed or being judged; Update, Judge and MoveText all act on it.
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Blank cells of the shown test still waiting for a correct answer; a cell leaves the list
    /// once filled correctly, and the test finishes when the list is empty.
    /// </summary>
    private List<GameObject> m_inputBox = new List<GameObject>();
    /// <summary>
    /// Index of the shown test, 0 to m_maxTest - 1; only a correct Finish advances it, so a failed
    /// or redone test is rebuilt with the same numbers.
    /// </summary>
    private int m_currentTest = 0;
    private int m_maxTest = 7;
    /// <summary>
    /// Stays true while every drop in the shown test has matched; Finish reads it to choose success
    /// or failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    //确定正确
    private bool m_duringAnimation = false;
    /// <summary>
    /// Read from GameController; 0 blanks every rate, 1 blanks every actual count, and any other
    /// value picks one of the two per row at random.
    /// </summary>
    private int m_currentLevel;
    //--------关卡---------
    //--------变量---------
    private int[][] m_Num;
    /// <summary>
    /// Actual counts per test and row, each from the expected count minus 10 up to the expected
    /// count, so never above it.
    /// </summary>
    private int[][] m_Num1;
    /// <summary>
    /// Actual divided by expected for each row, so at most 1; for example 45 / 50 gives 0.9.
    /// </summary>
    private float[][] m_Num2;
    /// <summary>
    /// Blank cell codes per test and row, as table row * 10 + column, where table rows 2 to 4 hold
    /// data rows 0 to 2; 34 means the rate of the second data row.
    /// </summary>
    private int[][] m_hide;
    /// <summary>
    /// Five button values per test: the three correct answers in slots 0 to 2 plus two distractors,
    /// then shuffled together.
    /// </summary>
    private float[][] m_tipsNum;
    /// <summary>
    /// World position of the button when pressed, where Judge sends it back after a miss.
    /// </summary>
    private Vector3 m_clickPos;
    private bool m_isDown = false;
    //--------预制物------------
    private GameObject m_BK;
    private GameObject m_BK_1;
    private GameObject m_inputBKPrefab;
    private GameObject m_buttonBKPrefab;
    private GameObject m_textPrefab;

    //--------- Define functions ----------
    // Use this for initialization
    void Start()
    {
        // Order matters: InitGameVariables uses the background prefab loaded by LoadAssetBundle,
        // and BuildSectionUI needs the arrays that InitGameVariables generates.
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        // set current activity to the first
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // While a button is held and the section is not blocked, the button follows the pointer
        // every frame.
        if ( m_isDown && m_iosClickObj && !p_blocked )
        {
            // Using minus the camera's z as the depth places the point at world z = 0 when the
            // camera looks along +z from the negative z axis.
            Vector3 q = Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z ) );
            m_iosClickObj.transform.position = q;          
        }
    }

    protected override void LoadAssetBundle()
	{
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>( "Section5_bk_0" );
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>( "Section5_bk_1" );
        m_inputBKPrefab = p_assetBundle.LoadAsset<GameObject>( "Section5_inputBK" );
        m_buttonBKPrefab = p_assetBundle.LoadAsset<GameObject>( "Section5_buttonBK" );
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>( "Section5_text" );

        // Setting the font on the prefab itself means every label later instantiated from it, in
        // the table, on the buttons and in the equation animation, uses that font.
        m_textPrefab.GetComponent<TextMesh>().font = defaultChineseFont;
        m_textPrefab.GetComponent<MeshRenderer>().material = defaultChineseFont.material;
	}

	protected override void InitGameVariables()
	{
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[ m_maxTest ][];
        m_Num1 = new int[ m_maxTest ][];
        m_Num2 = new float[ m_maxTest ][];
        m_hide = new int[ m_maxTest ][];
        m_tipsNum = new float[ m_maxTest ][];

        //应到人数/人
        //实到人数/人
        //出勤率
        for ( int i = 0; i < m_maxTest; i++ )
        {
            m_Num[ i ] = new int[ 3 ];
            m_Num1[ i ] = new int[ 3 ];
            m_Num2[ i ] = new float[ 3 ];
            m_hide[ i ] = new int[ 3 ];
            m_tipsNum[ i ] = new float[ 5 ];

            // Range with int bounds excludes the upper bound, so 61 gives counts of 30 to 60.
            m_Num[ i ][ 0 ] = UnityEngine.Random.Range( 30, 61 );
            m_Num[ i ][ 1 ] = UnityEngine.Random.Range( 30, 61 );
            m_Num[ i ][ 2 ] = UnityEngine.Random.Range( 30, 61 );

            // The upper bound of expected + 1 keeps the actual count at or below the expected one;
            // for expected 40 it lies in 30 to 40.
            m_Num1[ i ][ 0 ] = UnityEngine.Random.Range( m_Num[ i ][ 0 ] - 10, m_Num[ i ][ 0 ] + 1 );
            m_Num1[ i ][ 1 ] = UnityEngine.Random.Range( m_Num[ i ][ 1 ] - 10, m_Num[ i ][ 1 ] + 1 );
            m_Num1[ i ][ 2 ] = UnityEngine.Random.Range( m_Num[ i ][ 2 ] - 10, m_Num[ i ][ 2 ] + 1 );

            // The float casts avoid integer division, which would give 0 for every actual count
            // below the expected one.
            m_Num2[ i ][ 0 ] = ( float )m_Num1[ i ][ 0 ] / ( float )m_Num[ i ][ 0 ];
            m_Num2[ i ][ 1 ] = ( float )m_Num1[ i ][ 1 ] / ( float )m_Num[ i ][ 1 ];
            m_Num2[ i ][ 2 ] = ( float )m_Num1[ i ][ 2 ] / ( float )m_Num[ i ][ 2 ];

            int isCountHide = 0;
            // Each row blanks its column 4 (rate) or its column 3 (actual count); isCountHide
            // counts the blank rates, which decides the kind of distractors below.
            if ( m_currentLevel == 0 )
            {
                m_hide[ i ][ 0 ] = 24;
                m_hide[ i ][ 1 ] = 34;
                m_hide[ i ][ 2 ] = 44;
                isCountHide = 3;
            }
            else if ( m_currentLevel == 1 )
            {
                m_hide[ i ][ 0 ] = 23;
                m_hide[ i ][ 1 ] = 33;
                m_hide[ i ][ 2 ] = 43;
                isCountHide = 0;
            }
            else
            {
                do
                {
                    isCountHide = 0;

                    // Range(3, 5) yields 3 or 4, so each row independently blanks its actual count
                    // or its rate.
                    m_hide[ i ][ 0 ] = ( 20 + UnityEngine.Random.Range( 3, 5 ) );
                    m_hide[ i ][ 1 ] = ( 30 + UnityEngine.Random.Range( 3, 5 ) );
                    m_hide[ i ][ 2 ] = ( 40 + UnityEngine.Random.Range( 3, 5 ) );

                    if ( m_hide[ i ][ 0 ] % 10 == 4 )
                        isCountHide++;
                    if ( m_hide[ i ][ 1 ] % 10 == 4 )
                        isCountHide++;
                    if ( m_hide[ i ][ 2 ] % 10 == 4 )
                        isCountHide++;

                } while ( m_hide[ i ][ 0 ] == m_hide[ i ][ 1 ] || m_hide[ i ][ 0 ] == m_hide[ i ][ 2 ] || m_hide[ i ][ 1 ] == m_hide[ i ][ 2 ] );
            }

            for ( int j = 0; j < 3; j++ )
            {
                // The tens digit of the code minus 2 recovers the data row: 34 / 10 - 2 = 1, so a
                // blank rate in table row 3 takes m_Num2[i][1].
                if ( m_hide[ i ][ j ] % 10 == 4 )
                {
                    m_tipsNum[ i ][ j ] = m_Num2[ i ][ m_hide[ i ][ j ] / 10 - 2 ];
                }
                else
                {
                    m_tipsNum[ i ][ j ] = m_Num1[ i ][ m_hide[ i ][ j ] / 10 - 2 ];
                }
            }

            // Distractors match the kind of the blanks: rates in 0.8 to 0.9999 when all blanks are
            // rates, counts in 30 to 59 when none are, and one of each when the blanks are mixed.
            if ( isCountHide == 3 )
            {
                m_tipsNum[ i ][ 3 ] = float.Parse( (UnityEngine.Random.Range( 8000, 10000 ) / 10000f).ToString() );
                m_tipsNum[ i ][ 4 ] = float.Parse( (UnityEngine.Random.Range( 8000, 10000 ) / 10000f).ToString() );
            }
            else if ( isCountHide == 0 )
            {
                m_tipsNum[ i ][ 3 ] = float.Parse( UnityEngine.Random.Range( 30, 60 ).ToString() );
                m_tipsNum[ i ][ 4 ] = float.Parse( UnityEngine.Random.Range( 30, 60 ).ToString() );
            }
            else
            {
                m_tipsNum[ i ][ 3 ] = float.Parse( (UnityEngine.Random.Range( 8000, 10000 ) / 10000f).ToString() );
                m_tipsNum[ i ][ 4 ] = float.Parse( UnityEngine.Random.Range( 30, 60 ).ToString() );
            }

            // Two equal values would make two identical buttons, so any clash decrements i and the
            // whole test, counts included, is generated again.
            bool isSame = false;
            for ( int k = 0; k < 5; k++ )
            {
                for ( int j = k + 1; j < 5; j++ )
                {
                    if ( m_tipsNum[ i ][ k ] == m_tipsNum[ i ][ j ] )
                    {
                        isSame = true;
                    }
                }
            }

            if ( isSame )
                i--;
            else
            {
                // Shuffle: each slot draws an index 0 to 4 and retries (p--) while that index was
                // already drawn, so the five values end up as a permutation and the correct
                // answers land on random buttons.
                int[] ddee = new int[ 5 ];
                float[] shanyaole = new float[ 5 ];
                for ( int p = 0; p < 5; p++ )
                {
                    ddee[ p ] = UnityEngine.Random.Range( 0, 5 );
                    shanyaole[ p ] = m_tipsNum[ i ][ ddee[ p ] ];

                    for ( int j = 0; j < p; j++ )
                    {
                        if ( ddee[ p ] == ddee[ j ] )
                        {
                            p--;
                        }
                    }
                }

                for ( int p = 0; p < 5; p++ )
                {
                    m_tipsNum[ i ][ p ] = shanyaole[ p ];
                }
            }
        }

        // The background and the top decoration are set here, outside the per-test parent, so
        // NewTest leaves them in place.
        GameObject.Find( "Background" ).GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject BK_1 = Instantiate( m_BK_1 );
        BK_1.transform.position = new Vector3( 0f, 5.6f );
	}

	protected override void BuildSectionUI()
	{
        // Root of all per-test objects; NewTest destroys it to clear the table and buttons in one
        // call.
        m_parent = new GameObject( "Parent" );

        m_isDown = false;

        m_inputBK = Instantiate( m_inputBKPrefab );
        m_inputBK.transform.position = new Vector3( 0, 2.3f );
        m_inputBK.transform.SetParent( m_parent.transform );

        m_buttonBK = Instantiate( m_buttonBKPrefab );
        m_buttonBK.transform.position = new Vector3( 0f, -2.65f );
        m_buttonBK.transform.SetParent( m_parent.transform );

        GameObject text = null;
        string toolname = "调查次数_应到人数_实到人数_出勤率";
        // Fills the 4 by 4 grid: row 1 holds the headers, column 1 the row numbers 1 to 3, and
        // columns 2 to 4 the expected count, actual count and rate of data row j - 2.
        for ( int j = 1; j <= 4; j++ )
        {
            for ( int k = 1; k <= 4; k++ )
            {
                text = Instantiate( m_textPrefab );

                text.name = "text";
                text.transform.SetParent( m_inputBK.transform.Find( j.ToString() + "_" + k.ToString() ) );
                text.transform.position = m_inputBK.transform.Find( j.ToString() + "_" + k.ToString() ).position;

                if ( j == 1 )
                {
                    text.GetComponent<TextMesh>().text = toolname.Split( '_' )[ k - 1 ];
                    text.GetComponent<TextMesh>().characterSize = 0.04f;
                }

                if ( j > 1 && k == 1 )
                {
                    text.GetComponent<TextMesh>().text = ( j - 1 ).ToString();
                }

                if ( j > 1 && k == 2 )
                {
                    text.GetComponent<TextMesh>().text = m_Num[ m_currentTest ][ j - 2 ].ToString();
                }

                if ( j > 1 && k == 3 )
                {
                    text.GetComponent<TextMesh>().text = m_Num1[ m_currentTest ][ j - 2 ].ToString();
                }

                if ( j > 1 && k == 4 )
                {
                    // Percent with two decimals: 45 / 47 = 0.957446 becomes Round(9574.46) / 100 =
                    // 95.74, shown as "95.74%".
                    text.GetComponent<TextMesh>().text = ( Mathf.Round( m_Num2[ m_currentTest ][ j - 2 ] * 10000 ) / 100 ).ToString() + "%";
                }

                // A blank keeps its label but hides it, so MoveText can still read the answer
                // text; the cell joins m_inputBox and shows its "enter" highlight.
                if ( j * 10 + k == m_hide[ m_currentTest ][ 0 ] || j * 10 + k == m_hide[ m_currentTest ][ 1 ] || j * 10 + k == m_hide[ m_currentTest ][ 2 ] )
                {
                    text.SetActive( false );
                    m_inputBox.Add( m_inputBK.transform.Find( j.ToString() + "_" + k.ToString() ).gameObject );
                    m_inputBox[ m_inputBox.Count - 1 ].transform.Find( "enter" ).gameObject.SetActive( true );
                }
            }
        }

        for ( int k = 0; k < 5; k++ )
        {
            m_buttonBK.transform.Find( ( k + 1 ).ToString() ).gameObject.AddComponent<BoxCollider2D>();
            m_buttonBK.transform.Find( ( k + 1 ).ToString() ).gameObject.AddComponent<OnMouseAction>();

            text = Instantiate( m_textPrefab );
            text.name = "text";
            text.transform.SetParent( m_buttonBK.transform.Find( ( k + 1 ).ToString() ) );
            text.transform.position = m_buttonBK.transform.Find( ( k + 1 ).ToString() ).position;

            // Values up to 1 are rates and use the table's percent format, while counts, which are
            // at least 20, print plainly; this keeps a button's text equal to the cell text that
            // MoveText compares it with.
            if ( m_tipsNum[ m_currentTest ][ k ] <= 1 )
            {
                text.GetComponent<TextMesh>().text = ( Mathf.Round( m_tipsNum[ m_currentTest ][ k ] * 10000 ) / 100 ).ToString() + "%";
            }
            else
            {
                text.GetComponent<TextMesh>().text = m_tipsNum[ m_currentTest ][ k ].ToString();
            }
        }

        // The player sprite stays hidden until Finish.
        p_player.SetActive( false );
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3( 0.6f, 0.6f, 0f );
        p_player.transform.position = new Vector3( -9f, -4.5f, 0f );
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

    protected override void MouseActions( GameObject sender, string eventString )
    {
        // While a drop is animating, every event, including redo, is ignored.
        if ( m_duringAnimation )
            return;

        base.MouseActions( sender, eventString );
        if ( p_blocked )
        {
            return;
        }
        if ( sender == p_redo && eventString == "down" && !m_duringAnimation )
        {
            RedoCurrentTest();
        }
        // Status bar buttons stop here after the base call, so they never reach the drag handling
        // below.
        if ( sender.transform.parent == p_statusBar.transform )
        {
            return;
        }
        if ( eventString == "down" )
        {
            sender.transform.Find( "enter" ).gameObject.SetActive( true );
            m_clickPos = sender.transform.position;
            m_iosClickObj = sender;

            // Lifts the button and its label 10 sorting orders while dragged; the label's
            // SetSortingOrder is replaced by a new one holding the raised value. The check below
            // 10 keeps a second press from lifting twice, and SetSortingOrderClick undoes the
            // lift.
            if ( m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder < 10 )
            {
                m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder += 10;
                int i = m_iosClickObj.transform.Find( "text" ).GetComponent<SetSortingOrder>().sortingOrder + 10;
                Destroy( m_iosClickObj.transform.Find( "text" ).GetComponent<SetSortingOrder>() );
                m_iosClickObj.transform.Find( "text" ).gameObject.AddComponent<SetSortingOrder>().sortingOrder = i;
            }

            m_isDown = true;
        }
        // The hover highlight appears only when not running on a tablet.
        if ( eventString == "enter" && !ResourceManager.Instance.isTablet )
        {
            sender.transform.Find( "enter" ).gameObject.SetActive( true );
        }
        if ( eventString == "exit" && !ResourceManager.Instance.isTablet )
        {
            sender.transform.Find( "enter" ).gameObject.SetActive( false );
        }
        // Release ends the drag, locks input and lets Judge decide where the button lands.
        if ( eventString == "up" )
        {
            m_isDown = false;
            m_duringAnimation = true;
            sender.transform.Find( "enter" ).gameObject.SetActive( false );
            StartCoroutine( Judge() );
        }
    }

	protected override void NewTest()
	{
        // Destroying the root removes every cell, button and label of the old test, so the list of
        // blanks is cleared to match before rebuilding.
        Destroy( m_parent );
        m_inputBox.Clear();

        // BuildSectionUI reads m_currentTest, so the next test appears after a correct Finish,
        // otherwise the same one.
        BuildSectionUI();

        m_duringAnimation = false;
	}

    private void RedoCurrentTest()
    {
        if ( ResourceManager.Instance.isTablet )
        {
           ChangeiOSConfirmButton( false );
        }
        // Redo counts as a wrong attempt and rebuilds the same test, discarding cells already
        // filled.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void Finish()
    {
        p_player.SetActive( true );
        // Only a correct test advances m_currentTest; progress is tests done over m_maxTest, for
        // example 3 / 7 ≈ 0.43 after the third. Finish leaves m_duringAnimation set.
        if ( m_currentTestIsCorrect )
        {
            m_currentTest += 1;
            float percentage = ( float )m_currentTest / ( float )m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess( percentage );
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator Judge()
    {
        bool isTrue = false;

        // The first blank within 0.5 world units of the released button takes it; the rest are not
        // checked.
        for ( int i = 0; i < m_inputBox.Count; i++ )
        {
            if ( Vector3.Distance( m_iosClickObj.transform.position, m_inputBox[ i ].transform.position ) < 0.5f )
            {
                isTrue = true;
                // Removing the collider keeps the placed button from being clicked again.
                Destroy( m_iosClickObj.GetComponent<BoxCollider2D>() );
                iTween.MoveTo( m_iosClickObj, iTween.Hash( "x", m_inputBox[ i ].transform.position.x, "y", m_inputBox[ i ].transform.position.y, "easeType", "linear", "time", 0.25 ) );
                // The wait is slightly longer than the 0.25 s tween, so the snap is complete
                // before the sprite is hidden; the button's label stays in the cell.
                yield return new WaitForSeconds( 0.30f );
                m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = false;

                // Cell names are "row_column", so "3_4" gives T = 3 and T1 = 4.
                int T = int.Parse( m_inputBox[ i ].name.Split( '_' )[ 0 ] );
                int T1 = int.Parse( m_inputBox[ i ].name.Split( '_' )[ 1 ] );
                StartCoroutine( MoveText( T, T1, m_inputBox[ i ] ) );
                break;
            }
        }

        // A miss slides the button back to where it was pressed, then undoes its lift and unlocks
        // input.
        if ( !isTrue )
        {
            iTween.MoveTo( m_iosClickObj, iTween.Hash( "x", m_clickPos.x, "y", m_clickPos.y, "easeType", "linear", "time", 0.5 ) );
            yield return new WaitForSeconds( 0.6f );
            SetSortingOrderClick();
        }
    }

    private void SetSortingOrderClick()
    {
        // The lift is undone only if it was applied, so a second call does not drop the button
        // below its base order.
        if ( m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder > 10 )
        {
            m_iosClickObj.GetComponent<SpriteRenderer>().sortingOrder -= 10;
            int i = m_iosClickObj.transform.Find( "text" ).GetComponent<SetSortingOrder>().sortingOrder - 10;
            Destroy( m_iosClickObj.transform.Find( "text" ).GetComponent<SetSortingOrder>() );
            m_iosClickObj.transform.Find( "text" ).gameObject.AddComponent<SetSortingOrder>().sortingOrder = i;
        }
        m_duringAnimation = false;
    }

    private IEnumerator MoveText( int T, int T1, GameObject click )
    {
        // Temporary parent for all equation labels, destroyed in one call once the animation ends.
        GameObject SiZi = new GameObject( "si" );

        GameObject moveText = null;
        GameObject moveText1 = null;

        // A blank in column 3 shows expected × rate = actual; a blank in any other column shows
        // actual ÷ expected = decimal = percent. The source cells stay grey while their blue
        // copies move.
        if ( T1 == 3 )
        {
            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            moveText.transform.position = m_inputBK.transform.Find( T.ToString() + "_2" ).position;
            moveText.transform.SetParent( SiZi.transform );
            moveText.GetComponent<TextMesh>().color = Color.blue;
            m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).GetComponent<TextMesh>().color = Color.gray;

            moveText1 = Instantiate( m_inputBK.transform.Find( T.ToString() + "_4" ).Find( "text" ).gameObject );
            moveText1.transform.position = m_inputBK.transform.Find( T.ToString() + "_4" ).position;
            moveText1.transform.SetParent( SiZi.transform );
            moveText1.GetComponent<TextMesh>().color = Color.blue;
            m_inputBK.transform.Find( T.ToString() + "_4" ).Find( "text" ).GetComponent<TextMesh>().color = Color.gray;

            // The rate label gets its four-place decimal appended, e.g. "95.74%(0.9574)"; the
            // string's length also spaces the following symbols at 0.1 units per character.
            string str = moveText1.GetComponent<TextMesh>().text + "(" + ( Mathf.Round( m_Num2[ m_currentTest ][ T - 2 ] * 10000 ) / 10000 ).ToString() + ")";
            iTween.MoveTo( moveText, iTween.Hash( "x", -6f, "y", -1f, "easeType", "linear", "time", 0.5 ) );
            iTween.MoveTo( moveText1, iTween.Hash( "x", -4f + str.Length * 0.1f, "y", -1f, "easeType", "linear", "time", 0.5 ) );
            yield return new WaitForSeconds( 0.5f );
            moveText1.GetComponent<TextMesh>().text = str;


            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            moveText.GetComponent<TextMesh>().text = "×";
            moveText.transform.SetParent( SiZi.transform );
            moveText.transform.position = new Vector3( -5f, -1f );
            moveText.GetComponent<TextMesh>().color = Color.black;

            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            // "≈" is used when the exact ratio prints more than six characters, so the shown
            // rounded values are only approximate; 0.9 prints as three characters and gets "=".
            if ( m_Num2[ m_currentTest ][ T - 2 ] < 1 && m_Num2[ m_currentTest ][ T - 2 ].ToString().Length > 6 )
            {
                moveText.GetComponent<TextMesh>().text = "≈";
            }
            else
            {
                moveText.GetComponent<TextMesh>().text = "=";
            }
            moveText.transform.SetParent( SiZi.transform );
            moveText.transform.position = new Vector3( moveText1.transform.position.x + 1f + ( str.Length * 0.1f ), -1f );
            moveText.GetComponent<TextMesh>().color = Color.black;

            moveText1 = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            // The answer is a copy of a visible column 2 label carrying the blank's hidden text,
            // so it shows even though the blank's own label is inactive.
            moveText1.GetComponent<TextMesh>().text = m_inputBK.transform.Find( T.ToString() + "_3" ).Find( "text" ).GetComponent<TextMesh>().text;
            moveText1.transform.SetParent( SiZi.transform );
            moveText1.transform.position = new Vector3( moveText.transform.position.x + 1f + 0.2f, -1f );
            moveText1.GetComponent<TextMesh>().color = Color.black;

            yield return new WaitForSeconds( 1f );
            // After a 1 s pause the correct value flies into the blank over 1 s, so the answer is
            // shown before the dropped button is checked.
            iTween.MoveTo( moveText1, iTween.Hash( "x", m_inputBK.transform.Find( T.ToString() + "_3" ).position.x, "y", m_inputBK.transform.Find( T.ToString() + "_3" ).position.y, "easeType", "linear", "time", 1.0f ) );
            yield return new WaitForSeconds( 1f );
            m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).GetComponent<TextMesh>().color = Color.black;
            m_inputBK.transform.Find( T.ToString() + "_4" ).Find( "text" ).GetComponent<TextMesh>().color = Color.black;
        }
        else
        {
            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            moveText.transform.position = m_inputBK.transform.Find( T.ToString() + "_2" ).position;
            moveText.transform.SetParent( SiZi.transform );
            moveText.GetComponent<TextMesh>().color = Color.blue;
            m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).GetComponent<TextMesh>().color = Color.gray;

            moveText1 = Instantiate( m_inputBK.transform.Find( T.ToString() + "_3" ).Find( "text" ).gameObject );
            moveText1.transform.position = m_inputBK.transform.Find( T.ToString() + "_3" ).position;
            moveText1.transform.SetParent( SiZi.transform );
            moveText1.GetComponent<TextMesh>().color = Color.blue;
            m_inputBK.transform.Find( T.ToString() + "_3" ).Find( "text" ).GetComponent<TextMesh>().color = Color.gray;

            // The actual count moves left of the expected count so the line reads actual ÷
            // expected.
            iTween.MoveTo( moveText, iTween.Hash( "x", -3.8f, "y", -1f, "easeType", "linear", "time", 0.5 ) );
            iTween.MoveTo( moveText1, iTween.Hash( "x", -6f, "y", -1f, "easeType", "linear", "time", 0.5 ) );
            yield return new WaitForSeconds( 0.5f );

            moveText = Instantiate(  m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            moveText.GetComponent<TextMesh>().text = "÷";
            moveText.transform.SetParent( SiZi.transform );
            moveText.transform.position = new Vector3( -5f, -1f );
            moveText.GetComponent<TextMesh>().color = Color.black;

            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            if ( m_Num2[ m_currentTest ][ T - 2 ] < 1 && m_Num2[ m_currentTest ][T-2].ToString().Length > 6 )
            {
                moveText.GetComponent<TextMesh>().text = "≈";
            }
            else
            {
                moveText.GetComponent<TextMesh>().text = "=";
            }
            moveText.transform.SetParent( SiZi.transform );
            moveText.transform.position = new Vector3( -2.6f, -1f );
            moveText.GetComponent<TextMesh>().color = Color.black;

            // The column 4 label of a blank is inactive, so its copy has to be activated.
            moveText1 = Instantiate( m_inputBK.transform.Find( T.ToString() + "_4" ).Find( "text" ).gameObject );
            moveText1.SetActive( true );
            // Same rounding as the table: 0.957446 gives "0.9574" here and "95.74%" below.
            moveText1.GetComponent<TextMesh>().text = ( Mathf.Round( m_Num2[ m_currentTest ][ T - 2 ] * 10000 ) / 10000 ).ToString();
            moveText1.transform.SetParent( SiZi.transform );
            moveText1.transform.position = new Vector3( moveText.transform.position.x + 1f + 0.1f * moveText1.GetComponent<TextMesh>().text.Length, -1f );

            moveText = Instantiate( m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).gameObject );
            moveText.GetComponent<TextMesh>().text = "=";
            moveText.transform.SetParent( SiZi.transform );
            moveText.transform.position = new Vector3( moveText1.transform.position.x + 1f + moveText1.GetComponent<TextMesh>().text.Length * 0.1f, -1f );
            moveText.GetComponent<TextMesh>().color = Color.black;

            moveText1 = Instantiate( m_inputBK.transform.Find( T.ToString() + "_4" ).Find( "text" ).gameObject );
            moveText1.SetActive( true );
            moveText1.GetComponent<TextMesh>().text = ( Mathf.Round( m_Num2[ m_currentTest ][ T - 2 ] * 10000 ) / 100 ).ToString() + "%";
            moveText1.transform.SetParent( SiZi.transform );
            moveText1.transform.position = new Vector3( moveText.transform.position.x + 1f + 0.1f * moveText1.GetComponent<TextMesh>().text.Length, -1f );

            yield return new WaitForSeconds( 1f );
            iTween.MoveTo( moveText1, iTween.Hash( "x", m_inputBK.transform.Find( T.ToString() + "_4" ).position.x, "y", m_inputBK.transform.Find( T.ToString() + "_4" ).position.y, "easeType", "linear", "time", 1.0f ) );
            yield return new WaitForSeconds( 1f );
            m_inputBK.transform.Find( T.ToString() + "_2" ).Find( "text" ).GetComponent<TextMesh>().color = Color.black;
            m_inputBK.transform.Find( T.ToString() + "_3" ).Find( "text" ).GetComponent<TextMesh>().color = Color.black;
        }

        Destroy( SiZi );
        // The answer is right when the dropped button's label equals the blank's label, both built
        // in the same format by BuildSectionUI.
        if ( click.transform.Find( "text" ).GetComponent<TextMesh>().text == m_iosClickObj.transform.Find( "text" ).GetComponent<TextMesh>().text )
        {
            // When the answer is right the cell is done; with no blanks left the test ends,
            // otherwise the lift is undone and input unlocked for the next drop.
            m_inputBox.Remove( click );
            m_currentTestIsCorrect = true;
            if ( m_inputBox.Count < 1 )
            {
                Finish();
            }
            else
            {
                SetSortingOrderClick();
                m_duringAnimation = false;
            }
        }
        else
        {
            // When the answer is wrong the correct value is revealed in the cell, the button's
            // label turns red and drops to y = -5.2, and the test ends as failed at once.
            m_currentTestIsCorrect = false;
            click.transform.Find( "text" ).gameObject.SetActive( true );
            m_iosClickObj.transform.Find( "text" ).GetComponent<TextMesh>().color = Color.red;
            iTween.MoveTo( m_iosClickObj, iTween.Hash( "y", -5.2f, "easeType", "linear", "time", 1.0f ) );
            yield return new WaitForSeconds( 1f );
            // The beacon shifts left 0.2 units per label character beyond four; "95.74%" has six
            // characters and moves it 0.4.
            int len = m_iosClickObj.transform.Find( "text" ).GetComponent<TextMesh>().text.Length - 4;
            len = len > 0 ? len : 0;
            p_beaconMiddle.transform.position = new Vector3( m_iosClickObj.transform.position.x - ( len ) * 0.2f, 0f, 0f );
            Finish();
        }
    }
}
