/*
 * On start, shows one of the listed background images, chosen at random, and hides the rest. It
 * resizes the chosen image to cover this object's rect while keeping the image's own aspect ratio.
 * While the object is active, the "space" key id enters the app.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class SSImage : MonoBehaviour
    {
        [SerializeField]
        private List<Image> surfaceImgs = new List<Image>();

        private RectTransform surfRect;

        void Start()
        {
            surfRect = GetComponent<RectTransform>();
            surfaceImgs.ForEach(img =>
            {
                img.gameObject.SetActive(false);
            });
            int idx = Random.Range(0, surfaceImgs.Count);

            RectTransform bgRect = surfaceImgs[idx].GetComponent<RectTransform>();
            
            Vector2 size = new Vector2(surfRect.rect.width, surfRect.rect.height);

            float surfRate = size.x/size.y;
            float bgRate = bgRect.rect.width/bgRect.rect.height;

            // Cover fit: the relatively shorter side is matched and the other side overflows.
            // Example: a 1920x1080 surface (1.78) over a 1000x1000 image (1.0) takes the first
            // branch and gives 1920x1920.
            if(surfRate>bgRate){
                size.y = bgRect.rect.height*size.x/bgRect.rect.width;
            }else{
                size.x = bgRect.rect.width*size.y/bgRect.rect.height;
            }
            bgRect.sizeDelta = size;
            surfaceImgs[idx].gameObject.SetActive(true);
        }

        public void OnKeyDown(string kId)
        {
            if (gameObject.activeInHierarchy && kId == "space")
            {
                SystemMgr.Singleton.onEnterApp();
            }
        }
    }
}
