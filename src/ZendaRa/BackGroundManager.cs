/*
 * Scrolls background layers built from serializable configs. In Start, BackGroundManager makes
 * each MovingObject's row of prefab copies and measures the child spacing of each loop layer. Each
 * frame its Update slides the moving rows and wraps copies that pass an edge to the far end.
 * LayerScaleAndMove takes an x position from its caller: it recycles loop-layer children that fall
 * too far behind that x, offsets parallax layers by their virtualDistance and sets the x of follow
 * transforms to it. TiledGroundObject lays out a fixed row of ground cells and
 * RandomParticleObject plays effects on timers; each needs its Init called first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    [Serializable]
    public class MovingObject
    {
        /// <summary>
        /// Copies made by Init, in creation order; Update treats this list as a ring when wrapping.
        /// </summary>
        private List<Transform> transformList;

        public List<Transform> TransformList
        {
            get { return transformList; }
        }

        private float maxShift;
        private float minShift;

        public GameObject[] prefabArray;
        public bool flip;
        public float moveVelocityFractor = 1.0f;


        public float distance;
        public Direction moveDirection;
        public int count;
        public Transform parent;
        public bool randomShow;

        private Vector3 moveVector3;

        public void Init()
        {
            transformList = new List<Transform>();
            // Bounds of the starting layout, using integer division: count 5 and distance 2 give
            // slots -4, -2, 0, 2, 4, so minShift is -4 and maxShift is 4; count 4 gives slots -4,
            // -2, 0, 2, so minShift is -4 and maxShift is 2.
            minShift = (-count / 2) * distance;
            maxShift = ((count - 1) - count / 2) * distance;

            for (int i = 0; i < count; i++)
            {
                // A random prefab per slot; a null entry skips the slot, leaving a gap in the
                // layout and a shorter list.
                GameObject go = prefabArray[UnityEngine.Random.Range(0, prefabArray.Length)];
                if (go == null)
                {
                    continue;
                }

                GameObject gameObject = GameObject.Instantiate(go);

                if (flip)
                {
                    // Mirrors the first child horizontally, so flipped prefabs need at least one
                    // child.
                    gameObject.transform.GetChild(0).localScale = new Vector3(-1.0f, 1.0f, 1.0f);
                }

                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
                    for (int j = 0; j < clips.Length; j++)
                    {
                        if (clips[j].name == "default")
                        {
                            // Starts the default state at a random normalized time so copies don't
                            // animate in step.
                            animator.Play("default", 0, UnityEngine.Random.Range(0f, 1f));
                        }
                    }
                }

                // false keeps the prefab's local values, so the localPosition set next is relative
                // to parent.
                gameObject.transform.SetParent(parent, false);

                switch (moveDirection)
                {
                    case Direction.Left:
                    case Direction.Right:
                        // Slot i sits at (i - count/2) * distance along the movement axis, centred
                        // on parent.
                        gameObject.transform.localPosition = new Vector3((i - count / 2) * distance, 0, 0);
                        break;
                    case Direction.Up:
                    case Direction.Down:
                        gameObject.transform.localPosition = new Vector3(0, (i - count / 2) * distance, 0);
                        break;
                    default:
                        break;
                }

                transformList.Add(gameObject.transform);
            }
            // An empty prefab slot makes no copy, so the ring is as long as the copies made.
            count = transformList.Count;

            // Direction.None or any other value leaves moveVector3 at zero, so Update moves
            // nothing.
            switch (moveDirection)
            {
                case Direction.Up:
                    moveVector3 = Vector3.up;
                    break;
                case Direction.Down:
                    moveVector3 = Vector3.down;
                    break;
                case Direction.Left:
                    moveVector3 = Vector3.left;
                    break;
                case Direction.Right:
                    moveVector3 = Vector3.right;
                    break;
            }
        }

        public void Update()
        {
            for (int i = 0; i < count; i++)
            {
                // Translate with no Space argument moves in each copy's own local space, scaled by
                // frame time and moveVelocityFractor.
                transformList[i].Translate(moveVector3 * Time.deltaTime*moveVelocityFractor);
            }

            for (int i = 0; i < count; i++)
            {
                // With randomShow, the gap after a wrap is 0.5 to 1.5 times distance (e.g. 1.2 × 2
                // = 2.4); otherwise it is exactly distance.
                float shiftDistance = randomShow ? (UnityEngine.Random.Range(0.5f, 1.5f)) * distance : distance;

                switch (moveDirection)
                {
                    case Direction.Left:
                        // Moving left, a copy past minShift jumps to just right of the copy before
                        // it in the list (the last one for index 0), so the ring keeps list order.
                        if (transformList[i].localPosition.x < minShift)
                        {
                            int next = i == 0 ? count - 1 : i - 1;
                            transformList[i].localPosition = new Vector3(
                                transformList[next].localPosition.x + shiftDistance, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }

                        break;
                    case Direction.Right:
                        // Mirror case: a copy past maxShift jumps to just left of the copy after
                        // it, index 0 for the last.
                        if (transformList[i].localPosition.x > maxShift)
                        {
                            int next = i == count - 1 ? 0 : i + 1;
                            transformList[i].localPosition = new Vector3(
                                transformList[next].localPosition.x - shiftDistance, 0, 0);
                            transformList[i].gameObject.SetActive(true);
                        }

                        break;
                    // The vertical cases repeat the horizontal rules on y, with x and z set to 0.
                    case Direction.Down:
                        if (transformList[i].localPosition.y < minShift)
                        {
                            int next = i == 0 ? count - 1 : i - 1;
                            transformList[i].localPosition = new Vector3(0,
                                transformList[next].localPosition.y + shiftDistance,
                                0);
                            transformList[i].gameObject.SetActive(true);
                        }

                        break;
                    case Direction.Up:
                        if (transformList[i].localPosition.y > maxShift)
                        {
                            int next = i == count - 1 ? 0 : i + 1;
                            transformList[i].localPosition = new Vector3(0,
                                transformList[next].localPosition.y - shiftDistance,
                                0);
                            transformList[i].gameObject.SetActive(true);
                        }

                        break;
                    default: break;
                }
            }
        }
    }

    [Serializable]
    public class TiledGroundObject
    {
        public Transform parent;
        public string groundCellPath;
        public int count;
        public float cellWidth;

        public void Init()
        {
            // Loads the prefab from Resources on every pass and places cells at (i - count/2) *
            // cellWidth; count 3 and width 4 give -4, 0, 4.
            for (int i = 0; i < count; i++)
            {
                GameObject go = Resources.Load(groundCellPath) as GameObject;
                GameObject gameObject = GameObject.Instantiate(go);
                gameObject.transform.SetParent(parent, false);
                gameObject.transform.localPosition = new Vector3((i - count / 2) * cellWidth, 0, 0);
                gameObject.transform.localScale = Vector3.one;
                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    // A random start time puts the cells' default animation out of step.
                    animator.Play("default", 0, UnityEngine.Random.Range(0f, 1f));
                }
            }
        }
    }

    [Serializable]
    public class RandomParticleObject
    {
        /// <summary>
        /// One countdown per emitter slot; Init must run before Update, which indexes it up to
        /// amount.
        /// </summary>
        private float[] currentTimeArray;

        public Transform parent;
        public string effectType;
        public Vector3 minPosition;
        public Vector3 maxPosition;
        public float minInterval;
        public float maxInterval;
        public int amount;


        public void Init()
        {
            currentTimeArray = new float[amount];
            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] = UnityEngine.Random.Range(minInterval, maxInterval);
            }
        }

        public void Update()
        {
            for (int i = 0; i < amount; i++)
            {
                currentTimeArray[i] -= Time.deltaTime;
                // When its timer runs out, the slot gets a new random interval and plays one
                // effect.
                if (currentTimeArray[i] <= 0)
                {
                    currentTimeArray[i] = UnityEngine.Random.Range(minInterval, maxInterval);
                    // Random x and y inside the min/max box, with z fixed at minPosition.z, in
                    // parent's local space; TransformPoint turns this into a world position.
                    Vector3 randomPosition =
                        new Vector3(UnityEngine.Random.Range(minPosition.x, maxPosition.x),
                            UnityEngine.Random.Range(minPosition.y, maxPosition.y),
                            minPosition.z);
                    Singleton<ParticleManager>.Instance.PlayEffect(effectType, parent.TransformPoint(randomPosition), parent, 1, false);
                }
            }
        }
    }

    [Serializable]
    public class LayerScaleObject
    {
        public Transform layerRoot;
        /// <summary>
        /// Parallax factor: LayerScaleAndMove sets the layer's local x to positionx ×
        /// virtualDistance × 100.
        /// </summary>
        [Range(0, 1.0f)] public float virtualDistance;
    }

    [Serializable]
    public class LoopBackgroundConfig
    {
        /// <summary>
        /// Extra margin beyond half the screen width before a loop child is recycled.
        /// </summary>
        public float offset;

        public List<LoopBackgroundLayerObject> loopBackgroundLayerList;
    }

    [Serializable]
    public class LoopBackgroundLayerObject
    {
        public Transform rootLayerTransform;
        private Transform[] transformArray;
        private float[] transformWidthArray;
        private float maxOffset;
        private int objectCount;

        public void Init(float screenWidth, float offset)
        {
            // Recycle distance from x: screen width 20 and offset 2 give 12.
            maxOffset = screenWidth / 2 + offset;
            // Children are captured once here; children added later are not recycled.
            transformArray = new Transform[rootLayerTransform.childCount];
            for (int i = 0; i < transformArray.Length; i++)
            {
                transformArray[i] = rootLayerTransform.GetChild(i);
            }

            objectCount = transformArray.Length;
            transformWidthArray = new float[objectCount];


            // With one child or none, the error is logged and every width stays 0, but
            // transformArray is kept, so DoUpdate still loops over it.
            if (transformArray.Length <= 1)
            {
                Debugx.LogError("Object count in layer must bigger than 1");
                return;
            }

            for (int i = 0; i < transformArray.Length; i++)
            {
                // Each child's width is its world distance to the next child, and the last child
                // uses its distance to the one before; children at x 0, 10, 20 get widths 10, 10,
                // 10.
                if (i == 0)
                {
                    transformWidthArray[i] = Vector3.Distance(transformArray[i].position,
                        transformArray[i + 1].position);
                }
                else if (i == objectCount - 1)
                {
                    transformWidthArray[i] = Vector3.Distance(transformArray[i - 1].position,
                        transformArray[i].position);
                }
                else
                {
                    transformWidthArray[i] = Vector3.Distance(transformArray[i].position,
                        transformArray[i + 1].position);
                }
            }
        }

        /// <summary>
        /// x is the reference position; only Right and Left move children, and any other direction
        /// leaves them in place.
        /// </summary>
        public void DoUpdate(float x, Direction moveDirection)
        {
            if (transformArray != null)
            {
                for (int i = 0; i < transformArray.Length; i++)
                {
                    switch (moveDirection)
                    {
                        case Direction.Right:

                            // Moving right, a child more than maxOffset left of x is placed its
                            // own width to the right of the previous child (the last for index 0).
                            // With x 0 and maxOffset 12, a child at -13 qualifies.
                            if (x - maxOffset > transformArray[i].position.x)
                            {
                                var index = i == 0 ? objectCount - 1 : i - 1;
                                transformArray[i].position = new Vector3(
                                    transformArray[index].position.x + transformWidthArray[i],
                                    transformArray[i].position.y, transformArray[i].position.z);
                            }

                            break;
                        case Direction.Left:

                            // Moving left, a child more than maxOffset right of x is placed its
                            // own width to the left of the next child, index 0 for the last.
                            if (x + maxOffset < transformArray[i].position.x)
                            {
                                var index = i == objectCount - 1 ? 0 : i + 1;
                                transformArray[i].position = new Vector3(
                                    transformArray[index].position.x - transformWidthArray[i],
                                    transformArray[i].position.y, transformArray[i].position.z);
                            }

                            break;
                    }
                }
            }
        }
    }

    [Serializable]
    public class MoveWithCameraObject
    {
        public Transform[] transformArray;
    }

    public class BackGroundManager : MonoBehaviour
    {
        public static BackGroundManager Instance;

        public LoopBackgroundConfig loopBackgroundConfig;
        public MoveWithCameraObject moveWithCameraObject;
        public List<LayerScaleObject> layerScaleObjectList;

        private Vector2 screenLimit;

        public List<MovingObject> movingObjectList;

        private void Awake()
        {
            // The most recent Awake sets the reference; OnDestroy clears it.
            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        private void Start()
        {
            // Start needs CameraMove.Instance to exist, because its ScreenWidthInWorld sets each
            // loop layer's recycle distance.
            for (int i = 0; i < movingObjectList.Count; i++)
            {
                movingObjectList[i].Init();
            }

            for (int i = 0; i < loopBackgroundConfig.loopBackgroundLayerList.Count; i++)
            {
                loopBackgroundConfig.loopBackgroundLayerList[i]
                    .Init(CameraMove.Instance.ScreenWidthInWorld, loopBackgroundConfig.offset);
            }

            screenLimit = Utility.GetScreenWidthLimit();
        }

        void Update()
        {
            // Each moving row is advanced and wrapped once per frame.
            for (int i = 0; i < movingObjectList.Count; i++)
            {
                movingObjectList[i].Update();
            }
        }

        public void LayerScaleAndMove(float rate, float positionx, Direction moveDirection = Direction.None)
        {
            var loopBackgroundLayerList = loopBackgroundConfig.loopBackgroundLayerList;
            for (int i = 0; i < loopBackgroundLayerList.Count; i++)
            {
                loopBackgroundLayerList[i].DoUpdate(positionx, moveDirection);
            }

            for (int i = 0; i < layerScaleObjectList.Count; i++)
            {
                LayerScaleObject layerScaleObject = layerScaleObjectList[i];
                // z is set to 0 and y is kept.
                layerScaleObject.layerRoot.localPosition = new Vector3(positionx * layerScaleObject.virtualDistance * 100,
                    layerScaleObject.layerRoot.localPosition.y, 0);
            }

            // These transforms take x directly, so they stay at the given position horizontally.
            foreach (var trans in moveWithCameraObject.transformArray)
            {
                trans.position = new Vector3(positionx, trans.position.y, trans.position.z);
            }
        }
    }
}
