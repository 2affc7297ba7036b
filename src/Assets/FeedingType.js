[{"Key":"Breakfast","Caption":"早餐"},{"Key":"Lunch","Caption":"午餐"},{"Key":"Dinner","Caption":"晚餐"}]
