/*
 * Tints a creature's renderers with a pulsing red shade and then restores them. StartFlickering
 * collects every SpriteRenderer, SkinnedMeshRenderer and MeshRenderer under this transform once,
 * then starts a coroutine. The coroutine swaps their materials to the gray shader and each frame
 * lowers or raises the green and blue channels together while red stays at 1. StopFlickering only
 * clears a flag. The coroutine sees it at its next loop check, leaves the loop and puts the
 * default sprite shader and a white color back on every material.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Util;

using creatures;


namespace Creatures
{
    public class CreatureColorControl : MonoBehaviour
    {

        /// <summary>
        /// Filled by GetOriginalSpriteColor. The material loops read these arrays, so they must be
        /// set before the coroutine runs.
        /// </summary>
        public SpriteRenderer[] _spriteRenderers = null;
        public SkinnedMeshRenderer[] _skindedRenderers = null;
        public MeshRenderer[] _meshRenderers = null;

        private List<Color> _spriteRendererColorList = new List<Color>();
        private List<Color> _skindedRendererColorList = new List<Color>();
        private List<Color> _meshRenderersColorList = new List<Color>();


        /// <summary>
        /// Shared by every running flicker coroutine: each StartFlickering call starts another one,
        /// and a single StopFlickering ends them all.
        /// </summary>
        private bool _isEnableFlickering = false;
        private CreatureAlphaControl _creatureAlphaControl = null;
        private bool _isAleadyGet=false;

        public CreatureAlphaControl creatureAlphaControl
        {
            get
            {
                return GetCreatureAlphaControl();
            }
        }


        /// <summary>
        /// Gathers the renderers only once. Passing true includes children on inactive GameObjects,
        /// and the flag stops later calls from rescanning, so renderers added afterwards are not
        /// picked up.
        /// </summary>
        void GetOriginalSpriteColor()
        {
            if(_isAleadyGet)
            {
                return;
            }

            _spriteRenderers = transform.GetComponentsInChildren<SpriteRenderer>(true);
            _skindedRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            _meshRenderers = transform.GetComponentsInChildren<MeshRenderer>(true);

            _isAleadyGet = true;
        }

        public void StartFlickering()
        {
            GetOriginalSpriteColor();
            StartCoroutine(ColorFlickeringCoroutine());
        }

        public void StopFlickering()
        {
            _isEnableFlickering = false;
        }


        IEnumerator ColorFlickeringCoroutine()
        {
            // The shader swap comes first, so the color values below are applied on top of the
            // gray shader.
            ChangeSpriteRendererMaterialToGrayMaterial();


            float greenColor = 1.0f;
            float blueColor = 1.0f;

            // Starting with false means the first phase fades green and blue from 1.0 down to 0.
            // After that the values swing between 0 and 0.6.
            bool isPlusValue = false;

            _isEnableFlickering = true;



            while(_isEnableFlickering)
            {
                if(isPlusValue)
                {
                    // The step uses fixedDeltaTime, not the frame's deltaTime, so each frame moves
                    // by the same amount whatever the frame rate. With fixedDeltaTime 0.02 and a
                    // speed weight of 5 the step is 0.1, so the first fade takes 10 frames and
                    // each rise from 0 to 0.6 takes 6.
                    greenColor += Time.fixedDeltaTime * GameHandler.direction.creatureValue._bigBossFlickeringSpeedWeight;
                    blueColor += Time.fixedDeltaTime * GameHandler.direction.creatureValue._bigBossFlickeringSpeedWeight;

                    if (greenColor > 0.6f)
                    {
                        greenColor = 0.6f;
                    }

                    if (blueColor > 0.6f)
                    {
                        blueColor = 0.6f;
                    }

                    // The clamps above assign exactly 0.6f, so this exact float comparison
                    // succeeds once both channels reach the bound, and the direction then flips.
                    if(greenColor == 0.6f && blueColor == 0.6f)
                    {
                        isPlusValue = false;
                    }
                }
                else
                {
                    greenColor -= Time.fixedDeltaTime * GameHandler.direction.creatureValue._bigBossFlickeringSpeedWeight;
                    blueColor -= Time.fixedDeltaTime * GameHandler.direction.creatureValue._bigBossFlickeringSpeedWeight;
                    if (greenColor < 0.0f)
                    {
                        greenColor = 0.0f;
                    }

                    if (blueColor < 0.0f)
                    {
                        blueColor = 0.0f;
                    }

                    if (greenColor == 0.0f && blueColor == 0.0f)
                    {
                        isPlusValue = true;
                    }
                }






                for (int i = 0; i < _spriteRenderers.Length; i++)
                {
                    // Renderer.materials gives this renderer's own material instances, so the tint
                    // changes only this creature and not the shared material assets.
                    Material[] materialList = _spriteRenderers[i].materials;

                    for (int matIndex = 0; matIndex < materialList.Length; ++matIndex)
                    {
                        materialList[matIndex].color = new Color(1.0f, greenColor, blueColor);
                    }
                }

                for (int i = 0; i < _skindedRenderers.Length; i++)
                {
                    Material[] materialList = _skindedRenderers[i].materials;

                    for (int matIndex = 0; matIndex < materialList.Length; ++matIndex)
                    {
                        materialList[matIndex].color = new Color(1.0f, greenColor, blueColor);
                    }
                }

                for (int i = 0; i < _meshRenderers.Length; i++)
                {
                    Material[] materialList = _meshRenderers[i].materials;

                    for (int matIndex = 0; matIndex < materialList.Length; ++matIndex)
                    {
                        materialList[matIndex].color = new Color(1.0f, greenColor, blueColor);
                    }
                }

                // Yielding null resumes the loop on the next frame.
                yield return null;
            }

            // Runs only after StopFlickering has cleared the flag.
            ChangeSpriteRendererMaterialToCreatureMaterial();
        }


        /// <summary>
        /// Looks on this same GameObject, which CreatureBase finds as the creature_jump_position
        /// child that holds both controls.
        /// </summary>
        CreatureAlphaControl GetCreatureAlphaControl()
        {
            if (null == _creatureAlphaControl)
            {
                _creatureAlphaControl = GetComponent<CreatureAlphaControl>();
            }

            return _creatureAlphaControl;
        }

        /// <summary>
        /// Every material in all three renderer groups gets the gray shader and a white base color,
        /// which the coroutine then tints.
        /// </summary>
        void ChangeSpriteRendererMaterialToGrayMaterial()
        {
            for (int i = 0; i < _spriteRenderers.Length; ++i)
            {
                Material[] materailList = _spriteRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._grayColorShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }

            for (int i = 0; i < _skindedRenderers.Length; ++i)
            {
                Material[] materailList = _skindedRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._grayColorShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }

            for (int i = 0; i < _meshRenderers.Length; ++i)
            {
                Material[] materailList = _meshRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._grayColorShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }
        }

        /// <summary>
        /// Restores all three renderer groups, sprite and mesh alike, to the default sprite shader
        /// with a white color.
        /// </summary>
        void ChangeSpriteRendererMaterialToCreatureMaterial()
        {
            for (int i = 0; i < _spriteRenderers.Length; ++i)
            {
                Material[] materailList = _spriteRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._spriteDefaultShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }

            for (int i = 0; i < _skindedRenderers.Length; ++i)
            {
                Material[] materailList = _skindedRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._spriteDefaultShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }

            for (int i = 0; i < _meshRenderers.Length; ++i)
            {
                Material[] materailList = _meshRenderers[i].materials;

                for (int j = 0; j < materailList.Length; ++j)
                {
                    materailList[j].shader = GameHandler.direction.creatureValue._spriteDefaultShader;
                    materailList[j].color = new Color(1.0f, 1.0f, 1.0f);
                }
            }
        }






    }
}
