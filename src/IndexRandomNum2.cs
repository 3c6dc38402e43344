/*
 * Static helpers for drawing distinct random integers. GetIndexRandomNum shuffles a range of
 * values, and GetRandom picks five distinct indices by redrawing until none repeat.
 */
using UnityEngine;

public class IndexRandomNum2 : MonoBehaviour
{
    public static int[] GetIndexRandomNum(int minValue, int maxValue)
    { //返回随机数集合
        System.Random ran = new System.Random(); //创建随机数类
        int length = Mathf.Abs(maxValue - minValue); //需要获得不重复数字的个数
        int ranlength = length; //用于抽取的长度
        int[] temintArr = new int[length]; //将要抽取的的集合
        int[] randArr = new int[length]; //最终结果集合
        int index = 0;
        for (int j = minValue; j < maxValue; j++)
        { //初始化待抽取集合
            temintArr[index] = j;
            index++;
        }
        for (int i = 0; i < length; i++)
        {
            // Draws from the unused prefix, then moves the last unused value into the taken slot
            // and shrinks the prefix, so each value is picked once. Example: min 0 and max 3 give
            // [0,1,2]; drawing index 0 yields 0 and leaves [2,1] to draw from.
            int a = ran.Next(0, ranlength);
            randArr[i] = temintArr[a];
            temintArr[a] = temintArr[ranlength - 1];
            ranlength--;
        }
        return randArr;
    }

    public static int[] GetRandom(int x)//x为打地鼠洞口的数量
    {
        int num1,num2,num3,num4,num5;
        int[] array = new int[5];
        // All five are redrawn whenever any two match, so the loop ends only once five distinct
        // values appear, which needs x of at least 5.
        do
        {
              num1 = UnityEngine.Random.Range(0, x);
              num2 = UnityEngine.Random.Range(0, x);
              num3 = UnityEngine.Random.Range(0, x);
              num4 = UnityEngine.Random.Range(0, x);
              num5 = UnityEngine.Random.Range(0, x);
        } while (num1 == num2 || num1 == num3 || num1 == num4 || num1 == num5 ||
                 num2 == num3 || num2 == num4 || num2 == num5 ||
                 num3 == num4 || num3 == num4 || num3 == num5 ||
                 num4 == num5);
        array[0] = num1;
        array[1] = num2;
        array[2] = num3;
        array[3] = num4;
        array[4] = num5;
        return array;
    }
}
