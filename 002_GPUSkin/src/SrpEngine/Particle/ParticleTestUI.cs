/*
 * Spawns batches of instances from two prefab sets, "old" and "new", and switches which set is
 * visible. Awake clones one button per prefab from a template button and parents it under that
 * set's layout, with old-set buttons active and new-set buttons hidden. Clicking a button places
 * ten copies of its prefab in a grid, and the switch button flips isOld to show only the current
 * set's objects and buttons. Clear destroys up to ten of the newest objects in the current set.
 * The isOld flag is read by creation, clearing and the label, so all three act on whichever set is
 * current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace SrpEngine.Particle
{
    public class ParticleTestUI : MonoBehaviour
    {
        public GameObject[] prefab_OldArray;
        public GameObject[] prefab_NewArray;

        private List<GameObject> oldList = new List<GameObject>();
        private List<GameObject> newList = new List<GameObject>();
        private List<GameObject> oldButtons = new List<GameObject>();
        private List<GameObject> newButtons = new List<GameObject>();

        public GameObject prefab_CreateBtn;

        public RectTransform oldButtonLayout;
        public RectTransform newButtonLayout;

        public Text labelUI;

        public Button clearBtn;
        public Button switchBtn;

        /// <summary>
        /// True means the old set is current. Awake sets it and only SwitchObj flips it.
        /// </summary>
        private bool isOld;

        public void Awake()
        {
            isOld = true;
            if (prefab_OldArray != null)
            {
                for (int i = 0; i < prefab_OldArray.Length; i++)
                {
                    // Held in a local inside the loop body so each click lambda captures its own
                    // prefab.
                    GameObject prefab = prefab_OldArray[i];
                    GameObject go = GameObject.Instantiate(prefab_CreateBtn);
                    go.SetActive(true);
                    Button btn = go.GetComponent<Button>();
                    btn.AddClickListener(() => { CreateOldObjEvent(prefab); });
                    btn.GetComponentInChildren<Text>().text = prefab.name;
                    go.transform.SetParent(oldButtonLayout);
                    oldButtons.Add(go);
                }
            }


            if (prefab_NewArray != null)
            {
                for (int i = 0; i < prefab_NewArray.Length; i++)
                {
                    GameObject prefab = prefab_NewArray[i];
                    GameObject go = GameObject.Instantiate(prefab_CreateBtn);
                    Button btn = go.GetComponent<Button>();
                    btn.AddClickListener(() => { CreateNewObjEvent(prefab); });
                    go.transform.SetParent(newButtonLayout);
                    btn.GetComponentInChildren<Text>().text = prefab.name;
                    // Deactivated after parenting because the new set starts hidden while isOld is
                    // true.
                    go.SetActive(false);
                    newButtons.Add(go);
                }
            }

            clearBtn.AddClickListener(Clear);
            switchBtn.AddClickListener(SwitchObj);
        }

        private void CreateOldObjEvent(GameObject prefab)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject go = GameObject.Instantiate(prefab);
                // A new instance takes its set's current visibility, so spawning into the hidden
                // set leaves it inactive until a switch.
                go.SetActive(isOld);
                go.transform.eulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The grid slot comes from the count before adding, using integer division for the
                // row and the remainder for the column. For example, a count of 23 gives x = 2 and
                // y = 3, so the position is (-2, -7, 12). Columns run from -5 to 4 along x, and
                // rows step along z starting at 10.
                float x = Mathf.Floor(oldList.Count / 10);
                float y = oldList.Count - (x * 10);
                go.transform.position = new Vector3(y - 5, -7f, 10 + x);
                oldList.Add(go);
            }
            UpdateText();
        }

        private void CreateNewObjEvent(GameObject prefab)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject go = GameObject.Instantiate(prefab);
                // Visible only when the new set is current, which is the inverse of isOld.
                go.SetActive(!isOld);
                go.transform.eulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // Counted separately from the old list, so both sets fill the same grid positions.
                float x = Mathf.Floor(newList.Count / 10);
                float y = newList.Count - (x * 10);
                go.transform.position = new Vector3(y - 5, -7f, 10 + x);
                newList.Add(go);
            }
            UpdateText();
        }

        private void SwitchObj()
        {
            // The flag is flipped first, and the branch then shows the now-current set and hides
            // the other, for both objects and buttons.
            isOld = !isOld;
            if (isOld)
            {
                for (int i = 0; i < oldList.Count; i++)
                {
                    oldList[i].SetActive(true);
                }

                for (int i = 0; i < newList.Count; i++)
                {
                    newList[i].SetActive(false);
                }

                for (int i = 0; i < oldButtons.Count; i++)
                {
                    oldButtons[i].SetActive(true);
                }
                for (int i = 0; i < newButtons.Count; i++)
                {
                    newButtons[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < oldList.Count; i++)
                {
                    oldList[i].SetActive(false);
                }

                for (int i = 0; i < newList.Count; i++)
                {
                    newList[i].SetActive(true);
                }

                for (int i = 0; i < oldButtons.Count; i++)
                {
                    oldButtons[i].SetActive(false);
                }
                for (int i = 0; i < newButtons.Count; i++)
                {
                    newButtons[i].SetActive(true);
                }
            }
            UpdateText();
        }

        private void Clear()
        {
            // Removes from the end, so the most recent spawns go first. Stops early if the list
            // empties.
            List<GameObject> list = isOld ? oldList : newList;
            for (int i = 0; i < 10; i++)
            {
                if (list.Count == 0)
                {
                    return;
                }
                Destroy(list[list.Count - 1]);
                list.RemoveAt(list.Count - 1);
            }

            UpdateText();
        }

        private void UpdateText()
        {
            if (isOld)
            {
                labelUI.text = "旧粒子系统对象 数量 :" + oldList.Count.ToString();
            }
            else
            {
                labelUI.text = "新粒子 数量 :" + newList.Count.ToString();
            }
        }
    }
}
