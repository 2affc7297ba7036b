[{"Key":"Meat","Caption":"荤菜"},{"Key":"Vegetable","Caption":"素菜"},{"Key":"Staple","Caption":"主食"},{"Key":"Soup","Caption":"汤"}]
