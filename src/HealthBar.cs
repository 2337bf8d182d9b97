/*
 * Shows a health number and slider fill, applying only events from Player-tagged objects when
 * isPlayer is set, else from Enemy-tagged ones.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class HealthBar : MonoBehaviour
{
    public Text nameField, HpValue;
    public Slider HpSlider;
    public bool isPlayer;

    void OnEnable()
    {
        HealthSystem.onHealthChange += UpdateHealth;
    }

    private void OnDisable()
    {
        // Unsubscribing from the static event keeps disabled or destroyed bars from receiving
        // updates.
        HealthSystem.onHealthChange -= UpdateHealth;
    }

    private void Start()
    {
       
    }

    private void UpdateHealth(int value, float percentage, GameObject go)
    {
        if(isPlayer==true && go.CompareTag("Player"))
        {
            HpValue.text = value + string.Empty;
            HpSlider.value = percentage;
        }
      
        if (isPlayer == false && go.CompareTag("Enemy"))
        {
            HpValue.text = value + string.Empty;
            // The enemy slider appears only once an enemy's health changes.
            this.HpSlider.gameObject.SetActive(true);
            HpSlider.value = percentage;
            // Enemy-tagged objects need an EnemyAI component.
            nameField.text = go.GetComponent<EnemyAI>().EnemyName;
        }
     
    }
}
