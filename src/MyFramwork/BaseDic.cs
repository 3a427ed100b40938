/*
 * The framework's dictionary type; PoolManager keeps its pools in one.
 */
using System.Collections.Generic;
namespace MyFramwork
{
    public class BaseDic<K, V> : Dictionary<K, V>
    {
    }
}
