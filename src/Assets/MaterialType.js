[{"Key":"Meat","Caption":"肉禽蛋"},{"Key":"Vegetable","Caption":"蔬菜"},{"Key":"Grain","Caption":"粮油"},{"Key":"Seasoning","Caption":"调料"}]
