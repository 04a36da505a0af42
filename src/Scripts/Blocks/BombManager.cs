/*
 * Lazily creates one BombManager on a new persistent GameObject on the first GetInstance call, and
 * returns that same instance afterwards.
 */
using UnityEngine;
[System.Serializable]
public class BombManager : MonoBehaviour {
    private static BombManager Instance;
    public static BombManager GetInstance() {
        if (Instance == null) {
            var bombManager = new GameObject("Bomb Manager");
            Instance = bombManager.AddComponent(typeof(BombManager)) as BombManager;
            DontDestroyOnLoad(bombManager);
        }
        return Instance;
    }
}
