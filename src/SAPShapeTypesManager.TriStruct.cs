/*
 * Groups one named shape's left and right angles, rotation, four side lengths and an integer index
 * into a private value type nested in the manager.
 */
using UnityEngine;
using Vectrosity;

public partial class SAPShapeTypesManager : SectionManager
{
    /// <summary>
    /// As a struct, each assignment copies every field, so editing a copy leaves the stored one
    /// unchanged.
    /// </summary>
    private struct m_triStruct
    {
        //标准形状(用字符串表示)
        public string name;
        //左角度
        public float m_leftAngle;

        //最下方的边的长度
        public float m_bottomLength;

        //左边的边的长度
        public float m_leftLength;

        //旋转角度
        public float m_rotateAngel;

        //右角度
        public float m_angle;

        //右边的长度 右边的线
        public float m_rightLength;

        //顶部的长度 顶部的线
        public float m_topLength;

        public int m_clickIndex;

    }

}
