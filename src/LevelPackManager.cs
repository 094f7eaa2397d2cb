/*
 * Holds the current level pack statically; assigning it sets isDefaultLevels, true only when the
 * pack ID equals "Default".
 */
using UnityEngine;

/// <summary>
/// Level pack manager.
/// </summary>
public class LevelPackManager  
{
  public static bool isDefaultLevels = true;

  private static LevelPackData m_currPackData;
  public static LevelPackData currPackData
  {
    get 
    {
      return m_currPackData;
    }
    set
    {
      m_currPackData = value;
      isDefaultLevels = m_currPackData.packID == "Default" ? true : false;
    } 
  }
}
