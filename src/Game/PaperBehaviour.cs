/*
 * Drives one thrown ball. Initialise shows the child model chosen by the saved "Ball" index and
 * parks the ball, kinematic, at the start point. When a finger that has moved is lifted, the ball
 * is fired with an impulse whose sideways part comes from the release point's angle. One frame
 * later, FixedUpdate starts pushing it with wind from the shared PaperManager. Collisions and the
 * bin trigger then update PaperManager's score, miss count, saved total and level or game-over
 * state. They either reset this ball for another throw or leave it lying and ask the manager for a
 * new one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using EZCameraShake;
namespace Game
{
    public class PaperBehaviour : MonoBehaviour
    {
        public PaperManager PaperManager;
        private Collider paperCollider;
        private Rigidbody rigidBody;
        private GameObject paperStart;
        private GameObject rubbishBin;
        public ArrowDirectionHelper arrowHelper;

        /// <summary>
        /// Set when the first touch moves and cleared on release; a release while it is false does
        /// not fire.
        /// </summary>
        private bool paperTouched;
        /// <summary>
        /// With these values the flight time in FirePaper is 0.5 / (0.11 * 10) ≈ 0.4545, which sets
        /// the upward force. zComponent is also the forward part of the impulse before scaling.
        /// </summary>
        private float distanceToTravel = 0.5f;
        private float zComponent = 0.11f;
        private bool canMovePaperInAir;
        private bool hitRim;
        private bool hitGround;
        private bool hitRightOrLeft;
        private bool perfectThrow;
        AudioSource audioSource;
        public void Initialise()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            // The saved "Ball" index, 0 when unset, must be a valid child index; all other
            // children stay hidden.
            transform.GetChild(PlayerPrefs.GetInt("Ball")).gameObject.SetActive(true);
            paperStart = GameObject.FindGameObjectWithTag("paperStart");
            rubbishBin = GameObject.FindGameObjectWithTag("RubbishBin");
            arrowHelper = FindObjectOfType<ArrowDirectionHelper>();
            rigidBody = GetComponent<Rigidbody>();
            paperCollider = GetComponent<Collider>();
            audioSource = GetComponent<AudioSource>();
            ResetPaper();
        }

        private void ResetPaperPosition()
        {
            transform.position = paperStart.transform.position;
            transform.eulerAngles = Vector3.zero;
        }


        /// <summary>
        /// Touch input is polled every frame, as a touch phase lasts one frame, which may have no physics step.
        /// </summary>
        private void Update()
        {
            FirePaperFromFlick();
        }

        private void FixedUpdate()
        {
            if (canMovePaperInAir)
            {
                AddForceToPaper();
            }
        }



        /// <summary>
        /// Returns, in radians, the angle of the release point from the bottom centre of the
        /// viewport (0.5, 0), clamped to 45–135 degrees. For example, a release at (0.75, 0.5)
        /// gives atan(0.5 / 0.25) ≈ 1.107 rad (63.4 degrees), which is kept. A release straight
        /// above the centre divides by zero, giving infinity, and its arctangent is pi/2, straight
        /// ahead.
        /// </summary>
        private float CalculateAngle(Vector2 touchEndPosition)
        {
            Vector2 startPos = new Vector2(0.5f, 0f);
            float upComp = touchEndPosition.y - startPos.y;
            float sideComp = touchEndPosition.x - startPos.x;

            float resultOfTan = upComp / sideComp;

            float result = Mathf.Atan(resultOfTan);

            // Negative arctangents are folded into 0 to pi. For example, (0.25, 0.1) gives
            // atan(0.1 / -0.25) ≈ -0.381, then pi - 0.381 ≈ 2.76 rad (158 degrees), which the
            // upper clamp then cuts to 135 degrees.
            if (result < 0)
            {
                result = Mathf.PI + result;
            }

            if (result * (180 / Mathf.PI) < 45)
            {
                result = Mathf.PI / 4;
            }

            if (result * (180 / Mathf.PI) > 135)
            {
                result = 2.35619449f;
            }

            return result;
        }


        /// <summary>
        /// Marks the ball touched when a ray from the main camera through the mouse position hits
        /// this ball's collider within 1000 units.
        /// </summary>
        private void CastRay()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            float rayLength = 1000.0f;
            if (Physics.Raycast(ray, out hit, rayLength) && paperCollider == hit.collider)
            {
                paperTouched = true;
            }
        }

        /// <summary>
        /// Parks the ball at the start as kinematic, which is the at-rest state FirePaperFromFlick
        /// requires, and clears the per-throw flags. hitRightOrLeft is left for the collision
        /// handlers to clear.
        /// </summary>
        public void ResetPaper(bool randomiseWindSpeed = false)
        {
            //disable rigidbody
            rigidBody.isKinematic = true;

            //reset position
            ResetPaperPosition();

            //change wind direction
            if (randomiseWindSpeed)
            {
                PaperManager.RandomiseWindSpeed();
            }


            hitRim = false;
            perfectThrow = false;
            hitGround = false;
        }


        void AddForceToPaper()
        {
            // Wind pushes along negative x each physics step, scaled by windSpeed / windDivision,
            // so a negative windSpeed pushes toward positive x. The 10-degree turn about x each
            // step spins the ball.
            rigidBody.AddForce(Vector3.left * PaperManager.windSpeed / PaperManager.windDivision, ForceMode.Force);
            transform.Rotate(new Vector3(10.0f, 0f, 0f));
        }

        /// <summary>
        /// A trigger entered before any rim hit counts as a clean score. Score and saved total rise
        /// by one, the perfect banner shows for half a second, and reaching the level's UnderBall
        /// target completes the level. After a rim hit, the trigger adds nothing.
        /// </summary>
        private void OnTriggerEnter(Collider collider)
        {
            if (!hitRim)
            {
                PaperManager.score++;
                PaperManager.scoreText.text = "Score\n"+ PaperManager.score.ToString();

                perfectThrow = true;
                PaperManager.parfectScore.SetActive(true);
                // The method name in this string must match ParfectWait below.
                Invoke("ParfectWait", 0.5f);
                PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + 1);
                if(PaperManager.UnderBall[PaperManager.LevelNo] == PaperManager.score)
                {
                    PaperManager.LevelComplate();
                }
                PaperManager.ad.clip = PaperManager.parfectScoreSound;
                PaperManager.ad.Play();
            }
        }
        void ParfectWait()
        {
            PaperManager.parfectScore.SetActive(false);
        }
        private void OnCollisionEnter(Collision collision)
        {
            // Any collision stops the wind push for the rest of this throw.
            canMovePaperInAir = false;

            // Landing on the ground or on another ball counts as one miss, once per throw because
            // of hitGround. A new ball is requested while misses remain. Disabling this component
            // stops its Update and FixedUpdate, so this ball ignores touches and wind.
            if (collision.gameObject.name == "Ground" || collision.gameObject.name == "prefab_paper(Clone)")
            {
                if (!hitGround)
                {
                    SortMissedPaper();

                    if (PaperManager.missBall > 0)
                    {

                        PaperManager.LoadPaper();

                    }


                    hitRightOrLeft = false;
                    hitGround = true;
                    gameObject.GetComponent<PaperBehaviour>().enabled = false;
                }
            }

            // Reaching the bin's bottom resets this same ball with a new wind speed. When the
            // score already equals the level target, the ball stays in the bin.
            if (collision.gameObject.name == "BottomOfBin")
            {
                if(PaperManager.UnderBall[PaperManager.LevelNo] != PaperManager.score) {
                    
                    ResetPaper(true);
                }
                
                hitRightOrLeft = false;
            }

            // hitRightOrLeft lets only the first rim side touched bounce the ball. Touching the
            // can body sets it too, so later rim touches are ignored until the bin bottom or the
            // ground clears it.
            if (collision.gameObject.name == "Model_trash_can")
            {
                hitRightOrLeft = true;
            }

            if (collision.gameObject.name == "model_trash_can_collision_right" && !hitRightOrLeft)
            {
                ReactToHittingRim(false);
                hitRightOrLeft = true;
            }
            if (collision.gameObject.name == "model_trash_can_collision_left" && !hitRightOrLeft)
            {
                ReactToHittingRim(true);
                hitRightOrLeft = true;
            }
        }

        /// <summary>
        /// Gives the missed ball a small hop and freezes its rotation. At most 10 missed balls are
        /// kept, and the oldest is destroyed when an eleventh arrives. The miss count is lowered,
        /// and GameOver runs once it reaches zero or below. For example, with missBall at 1 the
        /// count drops to 0, so GameOver runs and OnCollisionEnter then skips LoadPaper.
        /// </summary>
        private void SortMissedPaper()
        {
            rigidBody.isKinematic = true;
            rigidBody.isKinematic = false;

            rigidBody.AddForce(Vector3.up* 40);
            PaperManager.missedPaper.Add(gameObject);
            rigidBody.constraints = RigidbodyConstraints.FreezeRotation;

            PaperManager.missBall--;
            PaperManager.missBallText.text = "Miss Ball\n"+ PaperManager.missBall.ToString();
            if (PaperManager.missedPaper.Count > 10)
            {
                Destroy(PaperManager.missedPaper[0]);
                PaperManager.missedPaper.RemoveAt(0);
            }
            if(PaperManager.missBall <= 0)
            {
                PaperManager.GameOver();
            }
        }

        /// <summary>
        /// Bounces the ball once per throw with an upward push of 50 plus 15 sideways: toward
        /// positive x for the left side and negative x for the right. Setting hitRim also stops the
        /// bin trigger from scoring this throw.
        /// </summary>
        private void ReactToHittingRim(bool leftSide)
        {
            if (!hitRim)
            {
                rigidBody.isKinematic = true;
                rigidBody.isKinematic = false;

                rigidBody.AddForce(Vector3.up* 50);

                if (leftSide)
                {
                    rigidBody.AddForce(Vector3.right * 15);
                }
                else
                {
                    rigidBody.AddForce(Vector3.left * 15);
                }

                hitRim = true;
            }
        }

        /// <summary>
        /// The sideways part is half the upward part divided by tan(angle), clamped to ±0.6. For
        /// example, with yPower ≈ 0.3153, 63.4 degrees (tan 2) gives 0.3153 / 2 / 2 ≈ 0.079. At 45
        /// degrees it gives ≈ 0.158, and at 135 degrees ≈ -0.158.
        /// </summary>
        private float FindXComponent(float angle, float yComponent)
        {
            float tanResult = Mathf.Tan(angle);
            float xComp = (yComponent / tanResult) / 2f;

            if (Mathf.Abs(xComp) > 0.6f)
            {
                if (xComp < 0)
                {
                    xComp = -0.6f;
                }
                else
                {
                    xComp = 0.6f;
                }
            }

            return xComp;
        }

        /// <summary>
        /// Computes the upward part as t * |gravity y| / sin(45 degrees) / 2 / 10. With t ≈ 0.4545
        /// and gravity -9.81, this gives 4.459 / 0.7071 / 2 / 10 ≈ 0.315.
        /// </summary>
        private float FindYComponent(float timeNeededInAir)
        {
            float gravityTimeTime = timeNeededInAir * Mathf.Abs(Physics.gravity.y);
            float yResultTimesSin = gravityTimeTime / Mathf.Sin(Mathf.PI / 4f);
            float yComp = yResultTimesSin / 2;

            return yComp / 10f;
        }


        private void FirePaperFromFlick()
        {
            // Only the first touch counts; the paper fires on release only if the finger moved and
            // the paper is at rest at the start.
            if (Input.touchCount > 0) { 

                Touch touch = Input.touches[0];
                switch (touch.phase)
                {
                    case TouchPhase.Moved:
                        paperTouched = true;
                        break;
                    case TouchPhase.Ended: 
                        // isKinematic serves as the at-rest check: ResetPaper sets it and
                        // FirePaper clears it, so a flick in mid-flight is ignored.
                        if (paperTouched && rigidBody.isKinematic)
                        {
                            // Viewport coordinates run from 0 to 1 on each axis, matching the
                            // (0.5, 0) origin used by CalculateAngle.
                            Vector2 touchEndPosition = Camera.main.ScreenToViewportPoint(touch.position);
                            FirePaper(touchEndPosition);
                        } 
                        paperTouched = false; 
                        break;
                }
            }
        }
        private void FirePaper(Vector3 touchEndPosition)
        {
            rigidBody.isKinematic = false;

            // The impulse is (x, y / 1.7, 0.11) * 13.15. For example, a 63.4-degree release gives
            // (0.079, 0.185, 0.11) * 13.15 ≈ (1.04, 2.44, 1.45).
            float timeIntheAir = distanceToTravel / (zComponent * 10);
            float yPower = FindYComponent(timeIntheAir);
            float angle = CalculateAngle(touchEndPosition);
            float xPower = FindXComponent(angle, yPower);
            Vector3 forceToAdd = new Vector3(xPower, yPower / 1.7f, zComponent);
            rigidBody.AddForce(forceToAdd* 13.15f, ForceMode.Impulse);
            PaperManager.ad.clip = PaperManager.paperTrowSound;
            PaperManager.ad.Play();
            StartCoroutine(WaitToAddSidewaysForce());
        }

        /// <summary>
        /// Wind starts one frame after the throw and stays on until any collision clears
        /// canMovePaperInAir.
        /// </summary>
        IEnumerator WaitToAddSidewaysForce()
        {
            yield return null;
            canMovePaperInAir = true;
        }
    }
}
