/*
 * Shows a sprite picked by index on this object's Image and resizes the Image to that sprite's own
 * pixel size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelsaDex.JumpyTetris
{
    public class UiBrickPreview : MonoBehaviour
    {
        public Sprite[] brickPreviewSprites;
        private Image brickPreviewImage;

        void Start()
        {
            // The Image is only fetched here, so SetBrickPreview must not be called before Start
            // has run.
            brickPreviewImage = GetComponent<Image>();
        }

        public void SetBrickPreview(int index)
        {
            // An index at or past the array's end is ignored, and the sprite already shown stays.
            if (index >= brickPreviewSprites.Length)
                return;

            brickPreviewImage.sprite = brickPreviewSprites[index];
            brickPreviewImage.SetNativeSize();
        }
    }
}
