/*
 * Holds the level categories and the select-level pages. ChangeCategory copies the current
 * category's sprite and name onto every page. Category is a serializable record of a category's
 * name, image, id and level count, plus a current page that exists only at runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.SelectLevel
{
    public class SelectLevelManager : MonoBehaviour
    {
        [SerializeField]
        List<SelectLevelPage> selectLevelPage;

        [SerializeField]
        List<Category> category = new List<Category>();
        /// <summary>
        /// This field is not serialized, so until it is replaced, ChangeCategory passes an empty
        /// name and a null sprite to the pages.
        /// </summary>
        Category currentCategory = new Category();

        private void ShowData()
        {

        }

        public void ChangePage()
        {

        }


        public void ChangeCategory()
        {
            selectLevelPage.ForEach(a => {
                a.ImageButtons = currentCategory.categoryImage;
                a.NameCategory = currentCategory.categoryName;
            });
        }


    }

    [System.Serializable]
    public class Category
    {
        public string categoryName = string.Empty;
        public Sprite categoryImage;
        public int catagoryID;
        public int numberLevel;
        /// <summary>
        /// This field is private with no SerializeField, so Unity does not save it and it lives
        /// only at runtime.
        /// </summary>
        private int currentPage;

        public int Id
        {
            get { return catagoryID; }
        }

        public int NumberLevel
        {
            get { return numberLevel; }
        }

        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; }
        }
    }
}
