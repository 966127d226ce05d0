/*
 * Base class for coroutine-driven UI animations. It holds Target, Direction, Duration and
 * ReverseEdge, and each subclass supplies Run. Begin clears IsFinished, and subclasses call End
 * when done, which sets it and clears the stored coroutine handle. OnDestroy sets IsDestroyed,
 * which every subclass loop here checks, and stops the stored coroutine if one is set. Helpers
 * mirror a transition edge, add mesh effects under a target and find the midpoint of a rect edge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
    public abstract class MojoAnimation : MonoBehaviour {

        bool isFinished;
        
        public Coroutine RunAnimationRoutine {get;set;}
        
        public abstract IEnumerator Run();

        Vector3[] localCorners = new Vector3[4];

        protected MojoAnimation() {}
        
        public virtual void Begin() {
            this.isFinished = false;
        }

        bool _isDestroyed;

        protected virtual void End() {
            this.isFinished=true;
            this.RunAnimationRoutine = null;
        }

        public RectTransform Target {get;set;}
        public AnimationDirection Direction {get;set;}
        public float Duration {get;set;}
        public bool ReverseEdge {get;set;}
        
        protected bool IsDestroyed { get { return _isDestroyed; } }
        
        /// <summary>
        /// When ReverseEdge is set, the edge is mirrored: Bottom and Top swap, Left becomes Right,
        /// and Right or any other value becomes Left.
        /// </summary>
        protected TransitionEdge GetCurrentEdge(TransitionEdge orig) {
            var currentEdge = TransitionEdge.Bottom;
            
            if (ReverseEdge == false) {
                currentEdge = orig;
            } else if (orig == TransitionEdge.Bottom) {
                currentEdge = TransitionEdge.Top;
            } else if (orig == TransitionEdge.Top) {
                currentEdge = TransitionEdge.Bottom;
            } else if (orig == TransitionEdge.Left) {
                currentEdge = TransitionEdge.Right;
            } else {
                currentEdge = TransitionEdge.Left;
            }
            
            return currentEdge;
        }

        public bool IsFinished { get {return this.isFinished;} }

        /// <summary>
        /// Inactive children are included. At most one effect is added per GameObject, but every
        /// Graphic goes into targetGraphics so callers can dirty them all.
        /// </summary>
        protected void InstallVertexEffect<T>(GameObject target, List<T> installedEffects, List<Graphic> targetGraphics) where T : BaseMeshEffect{
            HashSet<GameObject> hs = new HashSet<GameObject>();

            foreach (Graphic graphic in target.GetComponentsInChildren<Graphic> (true)) {
                
                if (!hs.Contains(graphic.gameObject)) {
                    T effect = graphic.gameObject.AddComponent<T>();
                    installedEffects.Add (effect);
                    hs.Add(graphic.gameObject);
                    
                }
                
                targetGraphics.Add (graphic);
                
            }   
        }

        /// <summary>
        /// Returns the centre of the rect in its local space, with y moved to the top or bottom
        /// edge or x moved to the right or left edge. Corners (-50,-20) and (50,20) with Right give
        /// (50,0,0). The shared localCorners buffer is reused.
        /// </summary>
        protected Vector3 GetLocalEdgeOrigin(RectTransform xform, TransitionEdge edge) {
            xform.GetLocalCorners(localCorners);
            Vector3 origin = (localCorners[0] + localCorners[2]) * 0.5f;

            if (edge == TransitionEdge.Top) {
                origin.y = localCorners[1].y;
            } else if (edge == TransitionEdge.Bottom) {
                origin.y = localCorners[0].y;
            } else if (edge == TransitionEdge.Right) {
                origin.x = localCorners[2].x;
            } else if (edge == TransitionEdge.Left) {
                origin.x = localCorners[0].x;
            }

            return origin;
        }

        protected virtual void OnDestroy() {
            _isDestroyed = true;

            if (RunAnimationRoutine != null) {
                base.StopCoroutine (RunAnimationRoutine);
            }
        }
    }
}
