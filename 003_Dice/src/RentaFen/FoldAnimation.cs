/*
 * Folds a UI element and its child graphics about a horizontal line through its middle, using a
 * FoldVertexEffect on each graphic. Run adds one effect to each GameObject that holds a Graphic
 * under Target. Each frame it raises every effect's rotation by the same step and marks the
 * graphics' vertices dirty so their meshes are rebuilt. At the end it forces the rotation to zero,
 * removes the effects and calls End.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace RentaFen {
    public class FoldAnimation : MojoAnimation {
        public override IEnumerator Run() {
            List<FoldVertexEffect> installedEffects = new List<FoldVertexEffect>();
            List<Graphic> targetGraphics = new List<Graphic>();
            Vector3 [] localCorners = new Vector3[4];
            Target.GetLocalCorners(localCorners);
            // Vertical middle of Target in its own space: the y of the bottom-left corner plus the
            // y of the top-right corner, halved. Corners at -50 and 50 give 0.
            float halfY = (localCorners[0].y + localCorners[2].y) * 0.5f;
            InstallVertexEffect<FoldVertexEffect>(Target.gameObject, installedEffects, targetGraphics);
            foreach(var effect in installedEffects) {
                effect.halfY = halfY;
                effect.isFrom = Direction == AnimationDirection.Out;
                if (effect.GetComponent<RectTransform>() != Target) {
                    effect.effectParent = Target;
                }
            }

            // Degrees per second, so that 90 degrees takes Duration. A Duration of 0.5 gives 180,
            // about 3 degrees a frame at 60 fps.
            float incAmount = 90f / Duration;
            float elapsed = Duration;

            if (Direction == AnimationDirection.In) {
                foreach(FoldVertexEffect effect in installedEffects) {
                    // Folding in starts edge-on at -90, so the increments carry it up to 0.
                    effect.rot = -90f;
                }
                
                foreach(Graphic graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }
            }

            while (elapsed > 0 && !IsDestroyed) {
                elapsed -= Time.deltaTime;

                #region Dirty them all!
                foreach(Graphic graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }
                #endregion

                
                #region increment!
                //Increment rotation of each vertex effect.
                foreach(FoldVertexEffect effect in installedEffects) {
                    effect.rot += incAmount * Time.deltaTime;
                }
                
                yield return null;
                #endregion

            #region value forcing!
            } if (!IsDestroyed) {
                //Force back to full out
                foreach(FoldVertexEffect effect in installedEffects) {
                    effect.rot = 0;
                }
                
                foreach(Graphic graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }

                // Effects are removed only after the rotation is reset. The graphics are then
                // dirtied again so their meshes are rebuilt without the effect.
                foreach(FoldVertexEffect effect in installedEffects) {
                    GameObject.Destroy(effect);
                }
                
                foreach(Graphic graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }

            }
            #endregion

            End();
        }
    }
}
