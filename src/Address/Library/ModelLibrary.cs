/*
 * Declares shared enums, interfaces and delegates for scenes, board creation modes, movement,
 * damage, custom map squares and shop states, with no state or logic of its own.
 */
using UnityEngine;

namespace Address.Library
{
    #region <ENUMS>

    public enum CurrentScene
    {
        HomeScreen,
        CustomMap,
        Level
    }

    public enum CreateBoardStates
    {
        None,
        Play,
        CustomMapPlay,
        HomeScreenPlay,
        MapPlayer
    }

    #endregion

    #region <INTERFACES>

    interface IMove
    {
        void Move();
        void Stoped();
        void Update();
        void Start();
    }

    interface IApplyDamage
    {
        /// <summary>
        /// Both parameters are optional, so ApplyDamage() with no arguments passes null and 0.
        /// </summary>
        void ApplyDamage(object _obj = null, int _damage = 0);
    }

    interface IDirection
    {
        void Up();
        void Down();
        void Right();
        void Left();
        void Update();
        void Start();
    }

    #endregion

    #region <DELEGATES>

    public delegate void OnClickCallPopup(string caseClick);

    public delegate void UpdateChanged();

    public delegate void OnClickDeleteMap();

    #endregion

    #region <MYMAP>

    /// <summary>
    /// Values are set explicitly, so a stored integer casts back to the same square kind, and none
    /// is what an unset field holds.
    /// </summary>
    public enum TypeSquare
    {
        none = 0,
        stone = 1,
        tree = 2,
        water = 3,
        brick = 4
    }

    public interface IMapCustom
    {
        void OnClickMap();
    }

    #endregion

    #region <SHOP>

    public interface IStateShop
    {
        void Update();
    }

    #endregion


}
