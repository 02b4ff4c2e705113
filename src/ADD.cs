/*
 * Runs one object that idles with randomly timed "test2" animations and sound until Jump is
 * called. After that it tips forward and falls, lets its child "Test" loose as a particle effect
 * when that child reaches y 0, and destroys itself below y -0.5. _isBool picks which branch of
 * Update runs.
 */
using UnityEngine;

public class ADD : MonoBehaviour
{
    private bool _isBool;

    private Animator animator;

    private float _time;

    private Vector3 _newPos;

    private bool _isPlayPS;

    private GameObject _texiao;
	public bool _isClick;
    // Use this for initialization  
    void Start()
    {
        _texiao = transform.Find("Test").gameObject;
        animator = GetComponent<Animator>();
        // The first idle animation comes 10 to 25 seconds after Start. After each one the timer is
        // reset to between 5 and 20 seconds.
        _time = Random.Range(10f, 25f);
		_newPos = transform.position;
		_isClick = false;
    }

    // Update is called once per frame  
    void Update()
    {
        if (_isBool)
        {
            // While falling it turns 90 degrees per second about x, scaled by frame time.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x + Time.deltaTime * 90, transform.eulerAngles.y, transform.eulerAngles.z);
            if (transform.position.y < -0.5f)
            {
                Destroy(this.gameObject);
            }

            if (!_isPlayPS)
            {
                // The effect is moved under this object's parent before it plays, so Destroy on
                // this object does not remove it. _isPlayPS makes this happen only once.
                if (_texiao.transform.position.y <= 0)
                {
                    _isPlayPS = true;
                    _texiao.SetActive(true);
                    _texiao.transform.SetParent(transform.parent);
                    _texiao.transform.localEulerAngles = new Vector3(0, 0, 0);
                    _texiao.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
                    _texiao.GetComponent<ParticleSystem>().Play(true);
                }
            }
    }
        else
        {
            _time -= Time.deltaTime;
            if (_time <= 0)
            {
                this.gameObject.GetComponent<Animator>().Play("test2", -1);
                _time = Random.Range(5f, 20f);

                if (this.gameObject.GetComponent<AudioSource>().enabled)
                {
                    this.gameObject.GetComponent<AudioSource>().Play();
                }
			}
    }
}

    public void Jump()
    {
        // GetComponent must find a Rigidbody and an Animator here. Setting _isBool moves Update
        // off the idle timer and onto the falling branch.
        this.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 80, -40));
        this.gameObject.GetComponent<Animator>().Play("test1");
        _isBool = true;
    }
	
}
